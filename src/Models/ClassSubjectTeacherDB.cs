/*
 * Reads and writes class-subject-teacher assignment rows through one context per instance, so a
 * row loaded by a method is tracked and saved through that same context. Every write calls
 * SaveChanges at once. Lookups by id use FirstOrDefault, so an unknown id yields null. The edit,
 * update and delete methods expect the id to exist.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class ClassSubjectTeacherDB
    {
        Database1Entities DB = new Database1Entities();
        public bool AddClassSubjectTeacherFromList(List<ClassSubjectTeacher> gsList)
        {

            foreach (ClassSubjectTeacher cst in gsList)
            {
                // Only the three key fields are copied into fresh rows, so any Id in the input is
                // ignored and new ones are assigned on save. One SaveChanges covers the whole
                // list, and an empty list saves nothing.
                DB.ClassSubjectTeachers.Add(new ClassSubjectTeacher() { ClassId = cst.ClassId, SubjectId = cst.SubjectId, TeacherId = cst.TeacherId });
            }
            DB.SaveChanges();
            return true;
        }

        public bool EditTeacherOfSubjectInClass(ClassSubjectTeacher cst)
        {
            ClassSubjectTeacher cstdb = DB.ClassSubjectTeachers.Where(x => x.Id == cst.Id).FirstOrDefault();
            // Only TeacherId changes; the row's class and subject stay as stored.
            cstdb.TeacherId = cst.TeacherId;
            DB.SaveChanges();
            return true;
        }


        public ClassSubjectTeacher GetClassSubjectTeacherById(int id)
        {
            return DB.ClassSubjectTeachers.Where(x => x.Id == id).FirstOrDefault();
        }


        /// <summary>
        /// Has the same effect as EditTeacherOfSubjectInClass but returns nothing.
        /// </summary>
        internal void Update(ClassSubjectTeacher cst)
        {
           ClassSubjectTeacher cstdb = DB.ClassSubjectTeachers.Where(x => x.Id == cst.Id).FirstOrDefault();
            cstdb.TeacherId = cst.TeacherId;
            DB.SaveChanges();
        }

        internal int Delete(int id)
        {
            ClassSubjectTeacher cst = DB.ClassSubjectTeachers.Where(x => x.Id == id).FirstOrDefault();
            // The class id is read before removal so the caller gets it back. A row whose ClassId
            // is null makes this cast throw InvalidOperationException.
            int classId = (int)cst.ClassId;
            DB.ClassSubjectTeachers.Remove(cst);
            DB.SaveChanges();
            return classId;
        }

        /// <summary>
        /// The subjects taught in class id.
        /// </summary>
        internal List<Subject> GetSubjectByClassId(int id)
        {
            // Because this is an inner join, assignments with no matching subject are dropped, and
            // a subject assigned twice in the class appears twice.
            var cstsub = (from cst in DB.ClassSubjectTeachers 
                          join sub in DB.Subjects 
                          on cst.SubjectId equals sub.Id
                          where cst.ClassId == id
                          select sub
                          ).ToList();
            return cstsub;
        }

        internal List<ClassSubjectTeacher> GetAllTeachersSubjects(int teacherId)
        {
           // Returns the teacher's assignment rows across all classes, or an empty list when there
           // are none.
           List<ClassSubjectTeacher> csts = DB.ClassSubjectTeachers.Where(cst => cst.TeacherId == teacherId).ToList();
            return csts;
        }
    }
}
