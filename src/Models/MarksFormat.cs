/*
 * Entity for one marked part of an exam: name, TotalMarks, PassingP, Type and ExamId.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    using System;
    using System.Collections.Generic;
    
    public class MarksFormat
    {
        public MarksFormat()
        {
            // Starts with an empty set, so marks can be added to a new format before EF fills the
            // collection.
            this.StudentMarks = new HashSet<StudentMark>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public Nullable<double> TotalMarks { get; set; }
        public Nullable<double> PassingP { get; set; }
        public string Type { get; set; }
        public Nullable<int> ExamId { get; set; }
    
        public virtual Exam Exam { get; set; }
        public virtual ICollection<StudentMark> StudentMarks { get; set; }
    }
}
