/*
 * Entity for one payment by a student, holding the amount paid, the date and the stored student
 * name, and linked to the Student row by StudentId.
 */
using System;

namespace SchoolManagementSystem.Models
{
    public partial class StudentInvoice
    {
        public int Id
        {
            get;
            set;
        }
        public int StudentId
        {
            get;
            set;
        }
        public DateTime? Date
        {
            get;
            set;
        }
        public string StudentName
        {
            get;
            set;
        }
        public double? Paid
        {
            get;
            set;
        }

        public virtual Student Student
        {
            get;
            set;
        }
    }
}
