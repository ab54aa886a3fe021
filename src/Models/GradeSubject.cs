/*
 * Link entity between a grade and a subject, with optional ids for both and a required count of
 * lectures per week.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    
    public class GradeSubject
    {
        public int Id { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public Nullable<int> GradeId { get; set; }
        public int LecsPerWeek { get; set; }
    
        public virtual Grade Grade { get; set; }
        public virtual Subject Subject { get; set; }
    }
}
