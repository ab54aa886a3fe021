/*
 * Entity that links a class, a subject and the employee who teaches it. All three keys are
 * nullable, and each has a navigation property to its row.
 */
using System;
using System.Web;
namespace SchoolManagementSystem.Models
{
    public class ClassSubjectTeacher
    {
        public int Id { get; set; }
        public Nullable<int> ClassId { get; set; }
        public Nullable<int> TeacherId { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public virtual Class Class { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual Subject Subject { get; set; }
    }
}
