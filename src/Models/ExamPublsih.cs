/*
 * Entity linking an exam to a class and a batch and holding a Publsih value; all of these are
 * nullable ids beside their navigation properties.
 */
using System;

namespace SchoolManagementSystem.Models
{
    public class ExamPublsih
    {
        public int Id { get; set; }
        public Nullable<int> ClassId { get; set; }
        public Nullable<int> ExamId { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<int> Publsih { get; set; }
    
        public virtual Batch Batch { get; set; }
        public virtual Class Class { get; set; }
        public virtual Exam Exam { get; set; }
    }
}
