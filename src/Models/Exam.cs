/*
 * Entity for an exam tied to a batch and a grade, with a name, a type and optional start and end
 * dates. It owns its group subjects, per-class publish rows, headings and marks formats.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Exam
    {
        /// <summary>
        /// The collections start empty, so a new exam can take child rows before it is saved.
        /// </summary>
        public Exam()
        {
            this.ExamGroupSubjects = new HashSet<ExamGroupSubject>();
            this.ExamPublsihs = new HashSet<ExamPublsih>();
            this.Headings = new HashSet<Heading>();
            this.MarksFormats = new HashSet<MarksFormat>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<int> GradeId { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public string Type { get; set; }
    
        public virtual Batch Batch { get; set; }
        public virtual Grade Grade { get; set; }
        public virtual ICollection<ExamGroupSubject> ExamGroupSubjects { get; set; }
        public virtual ICollection<ExamPublsih> ExamPublsihs { get; set; }
        public virtual ICollection<Heading> Headings { get; set; }
        public virtual ICollection<MarksFormat> MarksFormats { get; set; }
    }
}
