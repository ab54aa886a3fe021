/*
 * Wraps subject reads and writes over a Database1Entities context owned by each SubjectDB
 * instance. It also builds dropdown items for all subjects or for one grade's subjects. Delete and
 * edit swallow any exception and report success as a boolean, while SearchSubjectsById lets
 * failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class SubjectDB
    {
        Database1Entities DB = new Database1Entities();

        public void AddSubject(Subject Sbj)
        {
           
            DB.Subjects.Add(Sbj);

            DB.SaveChanges();
        }

        public List<Subject> GetAllSubject()
        {

            var subjects = DB.Subjects.Select(x => x).ToList();

            return subjects;
        }

        public Subject GetSubjectById(int id) {


            // Returns null when no subject has this id.
            var subject = DB.Subjects.Where(x => x.Id == id).FirstOrDefault();




            return subject;
        }


        public bool DeleteSubjectById(int id) {


            bool result = false;

            try
            {

                // An unknown id yields null here; the resulting failure in Remove or SaveChanges
                // is caught below, so the method returns false instead of throwing.
                var subject = GetSubjectById(id);

                DB.Subjects.Remove(subject);

                DB.SaveChanges();

                result = true;
            }
            catch (Exception e) {
                

            }


            return result;
        }


        public bool EditSubject(Subject s) {


            bool result = false;

            try
            {

                // Find returns null for an unknown id, which makes the next line throw, and that
                // exception is caught and turned into false. Only Name and Code are copied.
                var subject = DB.Subjects.Find(s.Id);

                subject.Name = s.Name;
                subject.Code = s.Code;

                DB.SaveChanges();

                result = true;
            }
            catch (Exception e) {


            }

            return result;


        }

        internal List<SelectListItem> GetSubjectsSelectList()
        {
            var subjects = DB.Subjects.Select(x => x).ToList();

            var selectedSubs = new List<SelectListItem>();

            foreach (var item in subjects)
            {
                // Value carries the subject id as text, so a posted selection must be parsed back
                // to an int.
                selectedSubs.Add(new SelectListItem { Text = item.Name, Value = item.Id.ToString() });
            }

            return selectedSubs;
        }

        internal List<SelectListItem> GetSubjectsSelectListByGrade(int GradeId)
        {
            // Because of the join through GradeSubjects, a subject linked twice to the same grade
            // appears twice.
            var subjects = (from x in DB.Subjects
                            join gs in DB.GradeSubjects
                            on x.Id equals gs.SubjectId
                            where gs.GradeId == GradeId
                            select x).ToList();

            var selectedSubs = new List<SelectListItem>();

            foreach (var item in subjects)
            {
                selectedSubs.Add(new SelectListItem { Text = item.Name, Value = item.Id.ToString() });
            }

            return selectedSubs;
        }

        internal List<Student> GetStudentListInClassGrade(int gradeId, int classId)
        {
            List<Student> students = new List<Student>();

            string gradeName = new GradeDB().GetGradeNameById(gradeId);

            // Matches students by the grade's name string, not an id, and keeps only those whose
            // ClassId is null.
            students = DB.Students.Where(x => x.Grade.Equals(gradeName) && x.ClassId == null).ToList();

            return students;

        }

        internal List<Subject> SearchSubjectsById(List<int> list)
        {

            List<Subject> subs = new List<Subject>();

            // A failed lookup reaches the caller; an unknown id adds a null entry.
            try
            {
                // Results keep the order of the input ids, and a repeated id adds the same subject
                // again.
                foreach (var item in list)
                {
                    var sub = DB.Subjects.Find(item);
                    subs.Add(sub);
                }
            }
            catch (Exception) { 
                throw;
            }

            return subs;
        }
    }
}
