/*
 * Entity for an extra fee charged to one student, holding its type, amount, paid and remaining
 * values, payment mode and optional due date; StudentId is the one required link.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class StudentSpecificFee
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public Nullable<double> Amount { get; set; }
        public Nullable<double> RemainingAmount { get; set; }
        public string Mode { get; set; }
        public Nullable<double> Paid { get; set; }
        public int StudentId { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
    
        public virtual Student Student { get; set; }
    }
}
