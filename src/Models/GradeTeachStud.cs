/*
 * Carries every grade, student and employee for one view. The lists start empty, and Set fills
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GradeTeachStud
    {
        public List<Grade> grade = new List<Grade>();
        public List<Student> student = new List<Student>();
        public List<Employee> employee = new List<Employee>();
        internal void Set()
        {
            // The context is disposed after the three loads. Lazy navigation properties on these
            // entities then cannot load.
            using (var ctx = new Database1Entities())
            {
                employee = ctx.Employees.ToList();
                student = ctx.Students.ToList();
                grade = ctx.Grades.ToList();
            }
        }
    }
}
