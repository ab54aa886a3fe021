/*
 * One student's row in a marks table: the name plus marks whose positions match the table's
 * columns.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models.ViewModelClasses
{
    public class StudentMarksViewModel
    {
        public string StudentName { get; set; }
        public List<int> marks { get; set; }

        public StudentMarksViewModel()
        {
            // Starts empty so StudentMarksDB can append marks directly.
            marks = new List<int>();
        }
    }
}
