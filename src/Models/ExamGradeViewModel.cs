/*
 * Holds the full lists of exams and grades that ExamDB.GetAllExams returns together.
 */
using System.Collections.Generic;
namespace SchoolManagementSystem.Models
{
    public class ExamGradeViewModel
    {

        public List<Exam> exam { get; set; } 
        public List<Grade> grade { get; set; }
    }
}
