/*
 * Pairs a list of student mark rows with a list of mark names, stored as passed, so a view can
 * render them together.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models.ViewModelClasses
{
    public class StudentFormatViewModel
    {
        public  List<StudentMarksViewModel> stdList{get; set;}
        public List< string> MarksName { get; set; }

        public StudentFormatViewModel(List<StudentMarksViewModel> l, List<string>m)
        {
            this.stdList = l;
            this.MarksName = m;
        }

    }

}
