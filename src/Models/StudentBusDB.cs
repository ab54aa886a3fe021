/*
 * Allots a bus to a student at most once: a student who already has a bus row is refused with
 * false. Otherwise the row is saved and BusesDB.AddNewStudent is called with the bus id.
 */
using System.Linq;
using System.Web.UI;

namespace SchoolManagementSystem.Models
{
    public class StudentBusDB
    {
        Database1Entities DB = new Database1Entities();
        public bool AllotBusToStudent(BusStudent stdBus)
        {
            var temp = DB.BusStudents.FirstOrDefault(x => x.StudentId == stdBus.StudentId);
            if (temp != null)
            {
                return false;
            }
            DB.BusStudents.Add(stdBus); 
            DB.SaveChanges();
            new BusesDB().AddNewStudent(stdBus.BusId);
            return true;
        }
    }
}
