/*
 * Entity for a stock item with purchase and sale prices, a quantity, an optional grade and a
 * uniform size, linked to a category and to its orders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    /// <summary>
    /// MetadataType makes validation and display use the annotations declared on
    /// InventoryItemMetaDeta, so those rules live there and not on these properties.
    /// </summary>
    [MetadataType(typeof(InventoryItemMetaDeta))]
    public class InventoryItem
    {
        public InventoryItem()
        {
            this.InventoryOrders = new HashSet<InventoryOrder>();
        }
    
        public int Id { get; set; }
        public string ItemName { get; set; }
        public int ItemCategory { get; set; }
        public Nullable<int> GradeId { get; set; }
        public double PurchasedPrice { get; set; }
        public double SalePrice { get; set; }
        public int Quantity { get; set; }
        public string UniformSize { get; set; }
    
        public virtual Grade Grade { get; set; }
        public virtual InventoryCategory InventoryCategory { get; set; }
        public virtual ICollection<InventoryOrder> InventoryOrders { get; set; }
    }
}
