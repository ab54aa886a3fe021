/*
 * Entity for a named fee of a grade, with an optional amount, a link to its grade and the
 * per-student fee rows that refer to it.
 */
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public partial class GradeFee
    {
        /// <summary>
        /// Starts the collection empty, so student fee rows can be added without a null check.
        /// </summary>
        public GradeFee()
        {
            StudentGradeFees = new HashSet<StudentGradeFee>();
        }

        public int Id
        {
            get;
            set;
        }
        public int? GradeId
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public double? Amount
        {
            get;
            set;
        }

        public virtual Grade Grade
        {
            get;
            set;
        }
        public virtual ICollection<StudentGradeFee> StudentGradeFees
        {
            get;
            set;
        }
    }
}
