using System;

namespace SchoolManagementSystem.Models
{
    /// <summary>
    /// A student's allotment to a bus, with the transport fee charged for it.
    /// </summary>
    public class BusStudent
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public int BusId { get; set; }
        public Nullable<double> TransportFee { get; set; }

        public virtual Bus Bus { get; set; }
        public virtual Student Student { get; set; }
    }
}
