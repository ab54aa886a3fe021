/*
 * Holds a subject's id, name and weight plus a checkbox flag that starts unchecked until a caller
 * sets it.
 */
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class SubjectCheckViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double Weight { get; set; }
        public bool isChecked { get; set; }

        public SubjectCheckViewModel() {
            this.isChecked = false; 
        }


    }
}
