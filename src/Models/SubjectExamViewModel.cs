/*
 * Pairs a subject list with an exam list for one view; the constructor stores both lists as
 * passed.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class SubjectExamViewModel
    {
        public List<Subject> subjects { get; set; }
        public List<Exam> exams { get; set; }
        public SubjectExamViewModel(List<Subject> sub, List<Exam> e)
        {
            subjects = sub;
            exams = e;
        }

    }

}
