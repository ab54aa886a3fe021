/*
 * One student's balance against one grade fee: what remains, the total paid, discount, payment
 * mode and next due date, with links to both rows.
 */
using System;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentGradeFee
    {
        public int Id { get; set; }
        public Nullable<int> StudentId { get; set; }
        public Nullable<int> GradeFeeId { get; set; }
        public Nullable<double> RemainingAmount { get; set; }
        public string Mode { get; set; }
        public Nullable<double> Paid { get; set; }
        public Nullable<double> Discount { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
    
        public virtual GradeFee GradeFee { get; set; }
        public virtual Student Student { get; set; }

    }
}
