/*
 * Entity for a bus route, with a name, a start point and an end point, linked to the buses that
 * use it.
 */
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public partial class Route
    {
        /// <summary>
        /// The bus set starts empty, so buses can be added without a null check.
        /// </summary>
        public Route()
        {
            Buses = new HashSet<Bus>();
        }

        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string StartPoint
        {
            get;
            set;
        }
        public string EndPoint
        {
            get;
            set;
        }

        public virtual ICollection<Bus> Buses
        {
            get;
            set;
        }
    }
}
