/*
 * Flat carrier for one employee leave request, keyed by LeaveId, holding the employee, reason,
 * description, start and end dates, a numeric Status and its text.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace SchoolManagementSystem.Models
{
    public class EmployeesLeavesViewModel
    {
        [Key]
        public int LeaveId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string LeaveReason { get; set; }
        public string Discription { get; set; }
        public string StatusDiscription { get; set; }
        public DateTime LeaveStart { get; set; }
        public DateTime LeaveEnd { get; set; }
        public int Status { get; set; }

	}
}
