/*
 * Validation rules that StudentLeave takes through its MetadataType attribute: positive class and
 * student ids, both dates and a reason.
 */
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    public class StudentLeavesMetaDeta
    {
        [Required]
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Class Id Greater Than Zero")]
        public int ClassId { get; set; }
        /// <summary>
        /// StudentId has Range but no Required, so only a value below 1 fails it.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Student Id Greater Than Zero")]
        public int StudentId { get; set; }
        [Required]
        public System.DateTime LeaveStart { get; set; }
        [Required]
        public System.DateTime LeaveEnd { get; set; }
        [Required]
        public string Reason { get; set; }
    }
}
