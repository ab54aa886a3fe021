/*
 * Links grades to subjects through GradeSubjects rows. It adds such links in bulk, lists them, and
 * returns a grade's subjects either as entities or as dropdown items.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class GradeSubjectDB
    {
        Database1Entities DB = new Database1Entities();

        public bool AddNewGradeSubject(GradeSubject gs)
        {
            return true;
        }
        /// <summary>
        /// All rows are staged and then saved in one SaveChanges call.
        /// </summary>
        internal void AddNewSubjects(List<GradeSubject> gsList)
        {
            foreach (var gs in gsList)
            {
                DB.GradeSubjects.Add(gs);
            }
            DB.SaveChanges();
        }
        internal List<GradeSubject> GetAllSubjects()

        {
            return DB.GradeSubjects.Select(x => x).ToList();
        }
        /// <summary>
        /// The inner join returns each Subject that has a GradeSubjects row for the grade. A
        /// subject linked twice appears twice.
        /// </summary>
        internal List<Subject> GetSubjectByGradeId(int GradeId)
        {
            var result = from x in DB.GradeSubjects
                         join sub in DB.Subjects
                         on x.SubjectId equals sub.Id
                         where x.GradeId == GradeId
                         select sub;

            return result.ToList();

        }


        /// <summary>
        /// Runs the same join as GetSubjectByGradeId, but returns a List&lt;SelectListItem&gt;
        /// typed as object. For example, subject 4 "Math" becomes Text "Math", Value "4".
        /// </summary>
        internal object GetSubjectByGrade(int id)
        {
            List<SelectListItem> subjectList = new List<SelectListItem>();
            var result = from x in DB.GradeSubjects
                         join sub in DB.Subjects
                         on x.SubjectId equals sub.Id
                         where x.GradeId == id
                         select sub;

            var ss = result.ToList();

            foreach (var item in ss)
            {
                subjectList.Add(new SelectListItem { Text = item.Name, Value = item.Id + "" });
            }
            return subjectList;
        }
    }
}
