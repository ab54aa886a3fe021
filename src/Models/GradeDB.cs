/*
 * Grade lookups, additions, edits and deletes over the one context kept in the DB field, plus
 * helpers that turn all grades into drop-down items with the name as text and the id as value. The
 * lookups handle a missing grade in different ways: GetGradeNameById returns an empty string,
 * GetGradeById returns null, and GetGradeIdByName, EditGrade and DeleteGradeById throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class GradeDB
    {

        Database1Entities DB = new Database1Entities();
        public string GetGradeNameById(int gradeId)
        {
            // An unknown id returns this empty string, never null.
            string gradeName = "";
            var grade = DB.Grades.FirstOrDefault(x => x.Id == gradeId);
            if (grade != null)
            {
                gradeName = grade.Name;
            }
            return gradeName;

        }

        /// <summary>
        /// After saving, the grade is read back by name, so if several grades share that name the
        /// first match is returned; any exception, including a failed save, is dropped and null
        /// comes back.
        /// </summary>
        internal Grade AddNewGrade(Grade grade)
        {
            Grade obj = null;
            try
            {
                DB.Grades.Add(grade);
                DB.SaveChanges();
                obj = DB.Grades.Where(x => x.Name.Equals(grade.Name)).FirstOrDefault();
            }
            catch (Exception)
            {

            }
            return obj;
        }

        /// <summary>
        /// If no grade has this name, grade is null and reading Id throws a NullReferenceException.
        /// </summary>
        internal int GetGradeIdByName(string gradeName)
        {
            Grade grade = DB.Grades.FirstOrDefault(x=> x.Name == gradeName);
            return grade.Id;
        }

        internal List<Grade> GetAllGrades()
        {
            List<Grade> gr = (from x in DB.Grades select x).ToList();
            return gr;
        }

        internal Grade GetGradeById(int id)
        {
            Grade grade = (from x in DB.Grades where x.Id == id select x).FirstOrDefault(); 
            return grade;
        }

        /// <summary>
        /// Only MaxStudents is written back; Name and the counts stay as stored, and an unknown id
        /// throws on the assignment.
        /// </summary>
        internal void EditGrade(Grade grade)
        {
            Grade _grade = (from x in DB.Grades where x.Id == grade.Id select x).FirstOrDefault();
            _grade.MaxStudents = grade.MaxStudents;
            DB.SaveChanges();
        }

        /// <summary>
        /// For an unknown id, Find returns null and Remove then throws, so nothing is deleted.
        /// </summary>
        internal void DeleteGradeById(int id)
        {
            Grade grade = DB.Grades.Find(id);
            DB.Grades.Remove(grade);
            DB.SaveChanges();
        }

        internal List<Grade> getAllGrades()
        {
            return (from x in DB.Grades select x).ToList();
        }

        /// <summary>
        /// A null id matches no row, because Id is non-nullable, so the method returns null.
        /// </summary>
        internal Grade GetGradeById(int? id)
        {
            return (from x in DB.Grades where x.Id == id select x).FirstOrDefault();
        }

        internal List<SelectListItem> GetGradeSelectList()
        {
            var grades = (from x in DB.Grades select x).ToList();

            var gradeList = new List<SelectListItem>();

            foreach (var k in grades)
            {
                gradeList.Add(new SelectListItem()
                {
                    Text = k.Name,
                    Value = k.Id + "",
                });
            }

            return gradeList;
        }
        internal List<SelectListItem> GetAllGradesSelectList()
        {
            var gradeList = new List<SelectListItem>();
            
           var grades =  GetAllGrades();

            foreach (var k in grades)
            {
                gradeList.Add(new SelectListItem()
                {
                    Text = k.Name,
                    Value = k.Id + "",
                });
            }

            return gradeList;
        }

        /// <summary>
        /// Returns false when any grade already has exactly this name, and true otherwise.
        /// </summary>
        internal bool ValidateGradeName(string Name)
        {
            bool valid = true;
            Grade grade = (from x in DB.Grades where x.Name.Equals(Name) select x).FirstOrDefault();
            if (grade != null)
            {
                valid = false;
            }
            return valid;
        }
    }
}
