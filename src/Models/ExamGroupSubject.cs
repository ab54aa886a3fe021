/*
 * Entity for a named group of subjects within one exam. It has a second name field, BigName, and
 * the GroupSubject rows that belong to the group. The collection starts empty, so rows can be
 * added before saving.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Collections.Generic;
    
    public class ExamGroupSubject
    {
        public ExamGroupSubject()
        {
            this.GroupSubjects = new HashSet<GroupSubject>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string BigName { get; set; }
        public Nullable<int> ExamId { get; set; }
    
        public virtual Exam Exam { get; set; }
        public virtual ICollection<GroupSubject> GroupSubjects { get; set; }
    }
}
