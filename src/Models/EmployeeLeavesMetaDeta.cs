/*
 * Validation attributes for an employee leave request: a positive employee id, both leave dates
 * and a reason are required.
 */
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    public class EmployeeLeavesMetaDeta
    {
        /// <summary>
        /// Range rejects zero and negative ids.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Class Id Greater Than Zero")]
        [Required]
        public int EmployeeId { get; set; }
        [Required]
        public System.DateTime LeaveStart { get; set; }
        [Required]
        public System.DateTime LeaveEnd { get; set; }
        [Required]
        public string Reason { get; set; }

    }
}
