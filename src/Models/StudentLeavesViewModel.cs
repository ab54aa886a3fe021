/*
 * Flat carrier for one student leave request, keyed by LeaveId; it has status text but no numeric
 * Status field.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace SchoolManagementSystem.Models
{
    public class StudentLeavesViewModel
    {
        [Key]
        public int LeaveId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string LeaveReason { get; set; }
        public string Discription { get; set; }
        public string StatusDiscription { get; set; }
        public DateTime LeaveStart { get; set; }
        public DateTime LeaveEnd { get; set; }
    }
}
