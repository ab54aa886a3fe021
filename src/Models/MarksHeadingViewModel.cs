/*
 * Bundles one exam's heading, its mark formats and its subjects for a view. Set stores the three
 * references exactly as given.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class MarksHeadingViewModel
    {
        public Heading  heading{ get; set; } 
        public List<MarksFormat> marksFormat { get; set; }
        public List<Subject> subjects { get; set; }

        public void Set (Heading h,List<MarksFormat> marks,List<Subject> sub)
        {
            heading = h;
            marksFormat = marks;
            subjects = sub;
        }

    }
}
