/*
 * Entity row holding the mark-sheet column settings for one exam. Each of nine columns has a
 * heading text, a color string and a nullable int status. These are grade, credit hours, termwork,
 * termwork total, exams, exams total, quarter total, quarter percentage and evaluation. ExamId
 * ties the row to its Exam, and HeadingsDB reads rows by that id.
 */
using System;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class Heading
    {
        public int Id { get; set; }
        /// <summary>
        /// The fields come in groups of three, heading, color and status. HeadingsDB.EditHeadings
        /// copies all twenty-seven one by one, so a new group must be added there as well.
        /// </summary>
        public string GradeHeading { get; set; }
        public string GradeColor { get; set; }
        public Nullable<int> GradeStatus { get; set; }
        public string CreditHoursHeading { get; set; }
        public string CreditHoursColor { get; set; }
        public Nullable<int> CreditHoursStatus { get; set; }
        public string TermworkHeading { get; set; }
        public string TermworkColor { get; set; }
        public Nullable<int> TermworkStatus { get; set; }
        public string TermworkTotalHeading { get; set; }
        public string TermworkTotalColor { get; set; }
        public Nullable<int> TermworkTotalStatus { get; set; }
        public string ExamsHeading { get; set; }
        public string ExamsColor { get; set; }
        public Nullable<int> ExamsStatus { get; set; }
        public string ExamsTotalHeading { get; set; }
        public string ExamsTotalColor { get; set; }
        public Nullable<int> ExamsTotalStatus { get; set; }
        public string QuarterTotalHeading { get; set; }
        public string QuarterTotalColor { get; set; }
        public Nullable<int> QuarterTotalStatus { get; set; }
        public string QuarterPercentageHeading { get; set; }
        public string QuarterPercentageColor { get; set; }
        public Nullable<int> QuarterPercentageStatus { get; set; }
        public string EvaluationHeading { get; set; }
        public string EvaluationColor { get; set; }
        public Nullable<int> EvaluationStatus { get; set; }
        /// <summary>
        /// Nullable, so a heading can exist without an exam. GetHeading matches on this column.
        /// </summary>
        public Nullable<int> ExamId { get; set; }
    
        public virtual Exam Exam { get; set; }
    }
}
