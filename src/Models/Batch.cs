using System;
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    /// <summary>
    /// An academic batch (intake year) that classes, exams and their publication rows belong to.
    /// </summary>
    public class Batch
    {
        public Batch()
        {
            this.Classes = new HashSet<Class>();
            this.Exams = new HashSet<Exam>();
            this.ExamPublsihs = new HashSet<ExamPublsih>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Class> Classes { get; set; }
        public virtual ICollection<Exam> Exams { get; set; }
        public virtual ICollection<ExamPublsih> ExamPublsihs { get; set; }
    }
}
