/*
 * Entity for a student's leave request, linking student and class with the requested date range,
 * reason, and an optional status with its description.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    // MetaData DataAnnotation
    [MetadataType(typeof(StudentLeavesMetaDeta))]
    public class StudentLeave
    {
        public int Id { get; set; }
        public int ClassId { get; set; }
        public int StudentId { get; set; }
        public System.DateTime LeaveStart { get; set; }
        public System.DateTime LeaveEnd { get; set; }
        /// <summary>
        /// Null means no status has been set.
        /// </summary>
        public Nullable<bool> Status { get; set; }
        public string StatusDiscription { get; set; }
        public string Reason { get; set; }
        public string Discription { get; set; }

        public virtual Class Class { get; set; }
        public virtual Student Student { get; set; }
    }
}
