/*
 * Builds the grade list for display, with lectures per week and student counts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class ListAllGradeViewModel
    {
        public string GradeName  { get; set; }
        public int StudentCount { get; set; }
        public int LecsPerWeek { get; set; }
        public List<ListAllGradeViewModel> GetListAllGradeViewModel()
        {

            List<ListAllGradeViewModel> listGradeViewModel = new List<ListAllGradeViewModel>();
            StudentDB sDB = new StudentDB();
            Database1Entities DB =new Database1Entities();
            // The inner join gives one row per grade-subject pair. A grade with three subjects
            // appears three times, each with that subject's LecsPerWeek. A grade with no subjects
            // does not appear.
            var query= from x in DB.Grades join sl in DB.GradeSubjects on x.Id equals sl.GradeId select new { Name= x.Name,LecsPerWeek=sl.LecsPerWeek};
            var listAllGrade = query.ToList();
            foreach (var g in listAllGrade)
            {
                listGradeViewModel.Add(new ListAllGradeViewModel { 
                    GradeName=g.Name,  LecsPerWeek=g.LecsPerWeek, StudentCount=sDB.GetStudentByGrade(g.Name).Count
                });
            }
            return listGradeViewModel;
        }
    }
}
