/*
 * A flat row describing one class of a grade, with its batch name, section and current student
 * count, together with the query that builds a list of such rows for a grade. The query joins
 * grades, classes and batches in the database, then copies each anonymous result into a new
 * instance of this same class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GradeClassBatchViewModel
    {
        /// <summary>
        /// Every instance creates its own context here, and that includes each row built by the
        /// query below.
        /// </summary>
        Database1Entities DB = new Database1Entities();

        public string GradeName { get; set; }
        public int GradeId { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public string BatchName { get; set; }
        public string Section { get; set; }

        public int? CurrentStudentCount { get; set; }


        public List<GradeClassBatchViewModel> GetAllGradeClassBatchViewModelByGradeId(int gradeId)
        {
            
            // Classes of one grade, each with its batch; a class without a batch is left out.
            var gradeClassBatch = (from grade in DB.Grades
                                   join clas in DB.Classes on grade.Id equals clas.GradeId
                                   join batch in DB.Batches on clas.BatchId equals batch.Id
                                   where grade.Id == gradeId
                                   select new {GradeId = grade.Id, GradeName = grade.Name,ClassId=clas.Id,ClassName= clas.ClassName,BatchName = batch.Name, Section=clas.Section,CurrentStudentCount=clas.CurrentStudentCount }).ToList();
            var gradeClassBatchViewModelList = new List<GradeClassBatchViewModel>();
            foreach (var item in gradeClassBatch)
            {
                // A null class count is stored as 0, so CurrentStudentCount is never null in the
                // rows this returns.
                gradeClassBatchViewModelList.Add(new GradeClassBatchViewModel() { GradeId = item.GradeId,GradeName=item.GradeName,ClassId=item.ClassId,ClassName=item.ClassName,BatchName=item.BatchName,Section=item.Section,CurrentStudentCount=item.CurrentStudentCount ?? 0});
            }
            return gradeClassBatchViewModelList;
        }
    }
}
