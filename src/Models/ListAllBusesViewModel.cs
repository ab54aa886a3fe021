/*
 * Builds display rows for buses, replacing the stored grade and route ids with their names.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class ListAllBusesViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public string DriverName { get; set; }

        public string ConductorName { get; set; }

        public int MaxStudent { get; set; }

        public int CurrentNoOfStudents { get; set; }

        public string GradeName { get; set; }

        public string RouteName { get; set; }

        /// <summary>
        /// Makes one row per bus, in input order, and calls GradeDB and RoutesDB once each per bus.
        /// A null CurrentNoOfStudents, GradeId or RootId makes .Value throw
        /// InvalidOperationException.
        /// </summary>
        public List<ListAllBusesViewModel> GetAllBusesViewModel(List<Bus>busList)
        {
            RoutesDB rDB = new RoutesDB();
            GradeDB gDB = new GradeDB();

            List<ListAllBusesViewModel> listAllBusVModel = new List<ListAllBusesViewModel>();

            foreach(Bus b in busList)
            {
                ListAllBusesViewModel busVM = new ListAllBusesViewModel {

                    Id = b.Id,Name=b.Name,DriverName=b.DriverName,ConductorName=b.ConductorName,CurrentNoOfStudents=b.CurrentNoOfStudents.Value,MaxStudent=b.MaxNoOfStudents,GradeName=gDB.GetGradeNameById(b.GradeId.Value),RouteName=rDB.GetRouteNameById(b.RootId.Value)
                };
                listAllBusVModel.Add(busVM);
            }

            return listAllBusVModel;
        }
    }
}
