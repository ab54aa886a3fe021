/*
 * Entity row putting a subject into an exam subject group, with a weight and status. Its virtual
 * navigation properties let EF load them lazily.
 */
using System;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GroupSubject
    {
        public int Id { get; set; }
        public Nullable<int> GroupId { get; set; }
        public string SubjectName { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public Nullable<double> Weight { get; set; }
        public Nullable<int> Status { get; set; }
    
        public virtual ExamGroupSubject ExamGroupSubject { get; set; }
        public virtual Subject Subject { get; set; }
    }
}
