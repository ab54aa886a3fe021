/*
 * Describes one subject taught in a class, with the teacher's name, email and mobile, and builds
 * the list of such rows for a class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class SubjectTeacherViewModel
    {
        /// <summary>
        /// Each instance opens its own context; GetSubjectTeacherListInClass reads through it.
        /// </summary>
        Database1Entities DB = new Database1Entities();

        public int? ClassId { get; set; }

        public string SubjectName { get; set; }

        public string TeacherName { get; set; }
        public string TeacherEmail { get; set; }
        public string TeacherMobile { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// One row per subject-teacher link of the class; Id is the link row's id.
        /// </summary>
        public List<SubjectTeacherViewModel> GetSubjectTeacherListInClass(int classId)
        {
            // Both joins are inner, so a link whose subject or teacher row is missing is dropped;
            // ToList runs the query before the rows become view models in memory.
            var rows = (from cst in DB.ClassSubjectTeachers
                        join sub in DB.Subjects on cst.SubjectId equals sub.Id
                        join emp in DB.Employees on cst.TeacherId equals emp.Id
                        where cst.ClassId == classId
                        select new { cst.Id, cst.ClassId, SubjectName = sub.Name, TeacherName = emp.FullName, TeacherEmail = emp.Email, TeacherMobile = emp.MobileNumber }).ToList();
            // Each new row object also constructs its own context through the field initializer.
            return rows.Select(x => new SubjectTeacherViewModel { Id = x.Id, ClassId = x.ClassId, SubjectName = x.SubjectName, TeacherName = x.TeacherName, TeacherEmail = x.TeacherEmail, TeacherMobile = x.TeacherMobile }).ToList();
        }
    }
}
