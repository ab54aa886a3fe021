/*
 * Entity for a student's order, which may point to an inventory item, a package or both, since
 * both ids are nullable. It also holds a text status, an optional payment and an optional date.
 */
using System;

namespace SchoolManagementSystem.Models
{
    public class InventoryOrder
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public Nullable<int> ItemId { get; set; }
        public Nullable<int> PackageId { get; set; }
        public string OrderStatus { get; set; }
        public Nullable<double> Payment { get; set; }
        public Nullable<System.DateTime> OrderDate { get; set; }
    
        public virtual InventoryItem InventoryItem { get; set; }
        public virtual InventoryPackage InventoryPackage { get; set; }
        public virtual Student Student { get; set; }
    }
}
