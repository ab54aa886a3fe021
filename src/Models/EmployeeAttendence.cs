/*
 * An attendance row for one employee on one date, with the attendance mark stored as free text and
 * a navigation to the employee.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    
    public class EmployeeAttendence
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public System.DateTime Date { get; set; }
        public string Attendance { get; set; }
    
        public virtual Employee Employee { get; set; }
    }
}
