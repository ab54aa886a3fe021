/*
 * Reads a student's invoices and records payments as invoices. AddStudentInvoice walks both the
 * grade fee list and the student-specific fee list of the view model. It adds one invoice for each
 * entry that has a paid amount, stamps it with today's date and the student's name, and saves
 * everything with a single SaveChanges at the end.
 */
using SchoolManagementSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SchoolManagementSystem.Models
{
    public class StudentInvoicesDB
    {
        Database1Entities DB = new Database1Entities();
        internal List<StudentInvoice> GetAllStudentInvoice(int studentId)
        {
            var fetchedRecord = DB.StudentInvoices.Where(x => x.StudentId == studentId).ToList();
            return fetchedRecord;
        }

        internal void AddStudentInvoice(StudentCompleteFeeStructureViewModel obj)
        {
            if (obj.GradeStudentCompleteList != null)
            {
                foreach (var item in obj.GradeStudentCompleteList)
                {
                    // Only a null Paid is skipped; a paid amount of 0 still produces an invoice.
                    if (item.StudentGradeFee.Paid != null)
                    {
                        var sInvoice = new StudentInvoice();
                        // With no student id, the invoice keeps StudentId 0, and the name lookup
                        // runs for id 0.
                        if (item.StudentGradeFee.StudentId != null)
                        {
                            sInvoice.StudentId = item.StudentGradeFee.StudentId.Value;
                        }
                        sInvoice.Paid = item.StudentGradeFee.Paid;
                        sInvoice.Date = DateTime.Now.Date;
                        sInvoice.StudentName = new StudentDB().GetStudentNameById(sInvoice.StudentId);
                        DB.StudentInvoices.Add(sInvoice);
                    }
                }
            }
           
            if (obj.StudentSpecificFeeList != null)
            {
                foreach (var item in obj.StudentSpecificFeeList)
                {
                    if (item.Paid != null)
                    {
                        var sInvoice = new StudentInvoice();
                        if (item.StudentId != 0)
                        {
                            sInvoice.StudentId = item.StudentId;
                        }
                        sInvoice.Paid = item.Paid;
                        sInvoice.Date = DateTime.Now.Date;
                        sInvoice.StudentName = new StudentDB().GetStudentNameById(sInvoice.StudentId);
                        DB.StudentInvoices.Add(sInvoice);
                    }
                }
            }
            // One save covers both lists, so the invoices are stored together, or none are stored
            // if the save throws.
            DB.SaveChanges();
        }
    }
}
