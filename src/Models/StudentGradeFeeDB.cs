/*
 * Maintains per-student fee rows for grade fees through one context per instance. It lists a
 * grade's rows, creates missing rows for every student in each fee's grade, and records payments
 * that recompute the remaining balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentGradeFeeDB
    {
        Database1Entities DB = new Database1Entities();
       internal List<StudentGradeFee> GetGradeFeeList(int gradeId)
        {
            var studentGradeFees = from x in DB.StudentGradeFees
                            join y in DB.GradeFees on x.GradeFeeId equals y.Id
                            where y.GradeId == gradeId
                            select x;
            return studentGradeFees.ToList();
        }
        /// <summary>
        /// Acts only when the stored row exists and a payment amount is given; otherwise nothing is
        /// saved.
        /// </summary>
        internal void UpdateStudentGradeFee(StudentGradeFee studentGradeFee, DateTime nextDueDate)
        {
            StudentGradeFee storedGradeFee = DB.StudentGradeFees.Find(studentGradeFee.Id);

            if (storedGradeFee != null)
            {
                if (studentGradeFee.Paid != null)
                {
                    #region Update
                    storedGradeFee.Mode = studentGradeFee.Mode;

                    // Payments accumulate, and the balance is recomputed from the fee amount,
                    // total paid and the stored discount, so the incoming Discount is ignored. For
                    // example, amount 1000, earlier 300, now 200 and discount 100 give Paid 500
                    // and RemainingAmount 400.
                    storedGradeFee.Paid = (storedGradeFee.Paid ?? 0) + studentGradeFee.Paid;
                    double discount = 0;
                    if (storedGradeFee.Discount != null)
                    {
                        discount = (double)storedGradeFee.Discount;
                    }

                    storedGradeFee.RemainingAmount = storedGradeFee.GradeFee.Amount - storedGradeFee.Paid 
                        - discount;
                    storedGradeFee.DueDate = nextDueDate; 
                    #endregion
                    DB.SaveChanges();
                }
            }
        }
        internal void AddEntryForEveryStudentInGrade(List<GradeFee> gradeFeeList)
        {
            if (gradeFeeList == null || gradeFeeList.Count() == 0) return;
                    foreach (var gradeFee in gradeFeeList)
                    {
                        string gradeName = new GradeDB().GetGradeNameById((int)gradeFee.GradeId);
                        // Students are matched by grade name, which is why the fee's GradeId is
                        // first resolved to a name.
                        List<Student> students = DB.Students.Where(x => x.Grade.Equals(gradeName)).ToList();
                        foreach (Student std in students)
                        {
                            // Students who already have a row for this fee are skipped, so reruns
                            // add no duplicates. New rows start with the full amount remaining and
                            // no payment.
                            if (DB.StudentGradeFees.FirstOrDefault(x => x.GradeFeeId == gradeFee.Id && x.StudentId == std.Id) == null)                            
                            {
                                DB.StudentGradeFees.Add(new StudentGradeFee()
                                {
                                    StudentId = std.Id,
                                    GradeFeeId = gradeFee.Id,
                                    RemainingAmount = gradeFee.Amount
                                });
                            }
                        }
                        
                    }       
                    // All new rows are saved together once, after both loops.
                    DB.SaveChanges();
                
          }
    }
}
