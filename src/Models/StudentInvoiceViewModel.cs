/*
 * Builds one fee summary row per student by adding up the Paid and RemainingAmount values of that
 * student's grade fees and specific fees. GetAllFeeDefaulters also tracks the latest due date
 * across both fee lists and keeps only students who still owe money and whose latest due date has
 * passed or was never set. GetAllStudentsInvoice returns every student with totals and leaves
 * DueDate unset. Both methods load all students first, then query the two fee tables once per
 * student through the context held by the instance. The same class serves as both the returned row
 * type and the query holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentInvoiceViewModel
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string GradeName { get; set; }
        public string MobileNumber { get; set; }
        public double Paid { get; set; }
        public double RemainingAmount { get; set; }
        /// <summary>
        /// Null when none of the student's fees has a due date; only GetAllFeeDefaulters fills it
        /// in.
        /// </summary>
        public DateTime? DueDate { get; set; }      

        /// <summary>
        /// Field initializers run for every instance, so each row object created in the methods
        /// below also opens its own context.
        /// </summary>
        private Database1Entities DB = new Database1Entities();

        public List<StudentInvoiceViewModel> GetAllFeeDefaulters()
        {
            // ToList loads every student before the loop, so the per-student fee queries run one
            // after another, not inside an open reader.
            var students = DB.Students.Select(x => x).ToList();
            var invoices = new List<StudentInvoiceViewModel>();
            double totalFeePaid = 0;
            double totalFeeRemaining = 0;
            DateTime? studentDueDate = null;

            foreach (var item in students)
            {
                // The totals and due date are declared outside the loop, so they must be reset
                // here or one student's sums would carry into the next.
                totalFeePaid = 0;
                totalFeeRemaining = 0;
                studentDueDate = null;

                var FeeList = DB.StudentGradeFees.Where(x => x.StudentId == item.Id).ToList();

                foreach (var Fee in FeeList)
                {
                    // A null Paid or RemainingAmount is skipped, which counts it as zero in the
                    // totals.
                    if (Fee.Paid != null)
                    {
                        totalFeePaid = totalFeePaid + (double)Fee.Paid;
                    }
                    if (Fee.RemainingAmount != null)
                    {
                        totalFeeRemaining = totalFeeRemaining + (double)Fee.RemainingAmount;
                    }
                    // Grade fees take the latest due date, and specific fees below can only move it
                    // later.
                    if (Fee.DueDate != null && (studentDueDate == null || studentDueDate < Fee.DueDate))
                    {
                        studentDueDate = (DateTime)Fee.DueDate;
                    }
                }

                var SpecificFeeList = DB.StudentSpecificFees.Where(x => x.StudentId == item.Id).ToList();

                foreach (var Fee in SpecificFeeList)
                {
                    if (Fee.Paid != null)
                    {
                        totalFeePaid = totalFeePaid + (double)Fee.Paid;
                    }
                    if (Fee.RemainingAmount != null)
                    {
                        totalFeeRemaining = totalFeeRemaining + (double)Fee.RemainingAmount;
                    }
                    if (Fee.DueDate != null)
                    {
                        if (studentDueDate == null || studentDueDate < Fee.DueDate)
                        {
                            // Find max of all due dates of fee
                            studentDueDate = (DateTime)Fee.DueDate;
                        }
                    }
                }

                // A student is listed only when something is still owed: a remaining total of 0 is
                // never listed, even if overdue. Example: one fee with 200 remaining due last week
                // and a specific fee with 50 remaining due next week give a latest due date in the
                // future, so the student is left out until that date passes. A positive remaining
                // total with no due date at all is always listed.
                if (totalFeeRemaining > 0 && (studentDueDate == null || studentDueDate <= DateTime.Now))
                    invoices.Add(new StudentInvoiceViewModel { StudentId = item.Id, StudentName = item.UserName, GradeName = item.Grade, MobileNumber = item.MobileNumber, DueDate = studentDueDate, Paid = totalFeePaid, RemainingAmount = totalFeeRemaining });
            }

            return invoices;
        }

        /// <summary>
        /// Same summing as GetAllFeeDefaulters, but with no due-date tracking and no filter, so
        /// students with no fee rows still appear with 0 paid and 0 remaining.
        /// </summary>
        public List<StudentInvoiceViewModel> GetAllStudentsInvoice()
        {
            var students = DB.Students.Select(x => x).ToList();
            double totalFeePaid = 0;
            double totalFeeRemaining = 0;
            var invoices = new List<StudentInvoiceViewModel>();

            foreach(var item in students)
            {
                var FeeList = DB.StudentGradeFees.Where(x => x.StudentId == item.Id).ToList();

                foreach (var Fee in FeeList)
                {
                    if(Fee.Paid != null)
                    {
                        totalFeePaid = totalFeePaid + (double)Fee.Paid;
                    }
                    if(Fee.RemainingAmount != null)
                    {
                        totalFeeRemaining = totalFeeRemaining + (double)Fee.RemainingAmount;
                    }
                }

                var SpecificFeeList = DB.StudentSpecificFees.Where(x => x.StudentId == item.Id).ToList();

                foreach (var Fee in SpecificFeeList)
                {
                    if (Fee.Paid != null)
                    {
                        totalFeePaid = totalFeePaid + (double)Fee.Paid;
                    }
                    if (Fee.RemainingAmount != null)
                    {
                        totalFeeRemaining = totalFeeRemaining + (double)Fee.RemainingAmount;
                    }
                }

                // The row copies the current totals, so the reset below cannot change values
                // already added.
                invoices.Add(new StudentInvoiceViewModel { StudentId = item.Id,StudentName = item.UserName, GradeName = item.Grade, MobileNumber = item.MobileNumber, Paid = totalFeePaid, RemainingAmount = totalFeeRemaining});
                // The totals live outside the loop and must go back to 0 before the next student
                // is summed.
                totalFeePaid = 0;
                totalFeeRemaining = 0;
            }

            return invoices;
        }
    }
}
