/*
 * Reads, pays and adds a student's specific fees, each through the context held by the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentSpecificFeeDB
    {
        private Database1Entities DB = new Database1Entities();

        internal List<StudentSpecificFee> GetStudentFee(int studentId)
        {
            List<StudentSpecificFee> list = DB.StudentSpecificFees.Where(x => x.StudentId == studentId).ToList();
            return list;
        }

        internal void UpdateStudentSpecificFee(StudentSpecificFee item, DateTime nextDueDate)
        {
            // The stored row is looked up by id, and only that row is changed; the other values in
            // item are used as the payment.
            StudentSpecificFee sFee = DB.StudentSpecificFees.Find(item.Id);
            if (sFee != null)
            {
                // Nothing is saved when no payment amount is given. Example: a stored row with
                // Paid null and RemainingAmount 300 that receives a payment of 100 ends with Paid
                // 100, RemainingAmount 200, the given mode, and nextDueDate as its due date.
                if (item.Paid != null)
                {
                    sFee.Mode = item.Mode;
                    sFee.Paid = (sFee.Paid ?? 0) + item.Paid;
                    sFee.RemainingAmount = sFee.RemainingAmount - item.Paid;
                    sFee.DueDate = nextDueDate;
                    DB.SaveChanges();
                }
            }
        }

        internal void AddStudentSpecificFee(StudentSpecificFee sFee)
        {
            // One row per student and fee type: a repeat of the same type is merged into the
            // existing row.
            StudentSpecificFee sFeeInDB = DB.StudentSpecificFees.Where(x => x.StudentId == sFee.StudentId && x.Type.Equals(sFee.Type)).FirstOrDefault();
            if (sFeeInDB == null)
            {
                DB.StudentSpecificFees.Add(sFee);
            }
            else
            {
                // Merging adds only the new remaining amount; the existing row's Amount, Paid,
                // Mode and DueDate stay as they were.
                sFeeInDB.RemainingAmount = sFeeInDB.RemainingAmount + sFee.RemainingAmount;
            }

            DB.SaveChanges();
        }
    }
}
