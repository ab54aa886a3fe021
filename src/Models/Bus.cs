/*
 * Entity for a school bus with its driver, conductor, capacity and current count, linked to an
 * optional grade and route and to its BusStudent rows.
 */
using System;
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public class Bus
    {
        /// <summary>
        /// BusStudents starts as an empty set, so students can be added to a new bus without a null
        /// check.
        /// </summary>
        public Bus()
        {
            this.BusStudents = new HashSet<BusStudent>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string DriverName { get; set; }
        public string ConductorName { get; set; }
        public int MaxNoOfStudents { get; set; }
        public Nullable<int> CurrentNoOfStudents { get; set; }
        public Nullable<int> GradeId { get; set; }
        /// <summary>
        /// Foreign key for the Route navigation; GetAllBusesInRoute filters on this value.
        /// </summary>
        public Nullable<int> RootId { get; set; }
    
        public virtual Grade Grade { get; set; }
        public virtual Route Route { get; set; }
        public virtual ICollection<BusStudent> BusStudents { get; set; }
    }
}
