/*
 * Leave entity for one employee, with start and end dates, a nullable Status flag and its
 * description, and reason and description text.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    /// <summary>
    /// Validation and display attributes for these properties come from EmployeeLeavesMetaDeta
    /// through MetadataType, not from this class.
    /// </summary>
    [MetadataType(typeof(EmployeeLeavesMetaDeta))]
    public class EmployeeLeave
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public System.DateTime LeaveStart { get; set; }
        public System.DateTime LeaveEnd { get; set; }
        public Nullable<bool> Status { get; set; }
        public string StatusDiscription { get; set; }
        public string Reason { get; set; }
        public string Discription { get; set; }
    
        public virtual Employee Employee { get; set; }
    }
}
