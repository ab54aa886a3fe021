/*
 * Entity for a single mark: the number a student scored in one subject under one marks format,
 * with an optional performance report and class link.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class StudentMark
    {
        public int Id { get; set; }
        public Nullable<int> MarkFormatId { get; set; }
        public Nullable<int> StudentId { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public string PerformanceReport { get; set; }
        /// <summary>
        /// Null is read as zero by the StudentMarksDB lookups.
        /// </summary>
        public Nullable<int> Marks { get; set; }
        public Nullable<int> ClassId { get; set; }
    
        public virtual Class Class { get; set; }
        public virtual MarksFormat MarksFormat { get; set; }
        public virtual Student Student { get; set; }
        public virtual Subject Subject { get; set; }
    }
}
