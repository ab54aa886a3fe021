/*
 * Pairs each grade fee with the student's matching grade-fee row, and applies fee updates.
 * Updating passes the next due date to every grade-fee pair and student-specific fee row, then
 * adds an invoice. The class serves both as the data pair and as the code that builds and updates
 * lists of pairs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GradeStudentFeeComplete
    {
        Database1Entities DB = new Database1Entities();
        public GradeFee GradeFee { get; set; }
        public StudentGradeFee StudentGradeFee { get; set; }

        public List<GradeStudentFeeComplete> GetGradeStudentFeeCompleteList(int gradeId,int studentId)
        {
            // The inner join on GradeFeeId is filtered to one grade and one student, so grade fees
            // with no row for this student are left out. The second Select only renames the two
            // members.
            var list = (from studentgradefee in DB.StudentGradeFees
                       join gradefee in DB.GradeFees on studentgradefee.GradeFeeId equals gradefee.Id
                       where gradefee.GradeId == gradeId && studentgradefee.StudentId == studentId
                       select new
                       {
                           gradefee,studentgradefee
                       }).Select(x => new
                       {
                           GradeFee = x.gradefee,
                           StudentGradeFee = x.studentgradefee
                       }).ToList();
            // The anonymous results are copied into new instances of this class, because the
            // projection cannot construct them inside the query.
            List<GradeStudentFeeComplete> gsfee = new List<GradeStudentFeeComplete>();
            foreach(var l in list)
            {
                gsfee.Add(new GradeStudentFeeComplete() { GradeFee = l.GradeFee, StudentGradeFee = l.StudentGradeFee });
            }
            return gsfee;
        }
        internal void UpdateStudentGradeFee(StudentCompleteFeeStructureViewModel obj, DateTime nextDueDate)
        {
            // Either list may be null and is then skipped; an empty list also updates nothing.
            if (obj.GradeStudentCompleteList != null)
            {
                foreach (GradeStudentFeeComplete gsfc in obj.GradeStudentCompleteList)
                {
                    new StudentGradeFeeDB().UpdateStudentGradeFee(gsfc.StudentGradeFee, nextDueDate);
                }
            }
            if(obj.StudentSpecificFeeList != null)
            {
                foreach(StudentSpecificFee sfee in obj.StudentSpecificFeeList)
                {
                    new StudentSpecificFeeDB().UpdateStudentSpecificFee(sfee,nextDueDate);
                }
            }

            
            // The invoice is added after all fee rows are processed, even when both lists are null
            // or empty.
            new StudentInvoicesDB().AddStudentInvoice(obj);
        }
    }
}
