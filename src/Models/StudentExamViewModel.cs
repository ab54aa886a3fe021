/*
 * Pairs a list of MarksFormat entries with a list of students, both set only through the
 * constructor.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;

namespace SchoolManagementSystem.Models
{
    public class StudentExamViewModel
    {
        public List<MarksFormat> marks { get; set; }
        public List<Student> student { get; set; }

        public StudentExamViewModel(List<MarksFormat> e, List<Student> std)
        {
            marks = e;
            student = std;
        }
    }
}
