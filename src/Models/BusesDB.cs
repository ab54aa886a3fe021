/*
 * Reads and updates Bus rows through its own Database1Entities context and builds a bus dropdown
 * list. In this class AddNewBus sets the student count to zero, AddNewStudent raises it by one and
 * EditBus leaves it unchanged. Every change is saved at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class BusesDB
    {
        Database1Entities DB = new Database1Entities();


        public void AddNewBus(Bus bus)
        {
            bus.CurrentNoOfStudents = 0;
            DB.Buses.Add(bus);
            DB.SaveChanges();
        }

        public List<Bus> GetAllBuses()
        {
            return DB.Buses.Select(x => x).ToList();
            
        }

        public List<SelectListItem> GetBusSelectList()
        {
            List<Bus> list = GetAllBuses();
            List<SelectListItem> selectList = new List<SelectListItem>();
                    foreach(Bus b in list)
                    {
                        selectList.Add(new SelectListItem()
                        {
                            Text = b.Name,
                            Value = b.Id + ""
                        });
                    }
            return selectList;
        }

        internal List<Bus> GetAllBusesInRoute(int routeId)
        {
            // Buses whose RootId is null never match any routeId.
            return DB.Buses.Where(x => x.RootId == routeId).ToList();
        }

        /// <summary>
        /// Copies every editable field except CurrentNoOfStudents. The Id must exist, because a
        /// null from Find throws at the first assignment.
        /// </summary>
        public void EditBus(Bus bus)
        {
            Bus b = DB.Buses.Find(bus.Id);
            b.Name = bus.Name;
            b.RootId = bus.RootId;
            b.GradeId = bus.GradeId;
            b.DriverName = bus.DriverName;
            b.ConductorName = bus.ConductorName;
            b.MaxNoOfStudents = bus.MaxNoOfStudents;
            
            DB.SaveChanges();
        }

        internal void DeleteBus(int id)
        {
            DB.Buses.Remove(DB.Buses.Find(id));
            DB.SaveChanges();
        }

        internal Bus GetBusById(int id)
        {
            return DB.Buses.Find(id);
        }

        internal Bus GetBusByGradeId(int gradeId)
        {
            // Returns the first bus with this grade, or null if there is none; any other buses of
            // the same grade are ignored.
            return DB.Buses.Where(x => x.GradeId == gradeId).FirstOrDefault();
        }

        internal void AddNewStudent(int busId)
        {
            Bus b = DB.Buses.Find(busId);
            // A null count is read as zero, so null becomes 1 and 3 becomes 4.
            b.CurrentNoOfStudents = (b.CurrentNoOfStudents ?? 0) + 1;
            DB.SaveChanges();
        }
    }
}
