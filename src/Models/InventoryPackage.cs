/*
 * Entity for a grade's bundle of items, with the item and price lists stored as plain strings
 * beside a package price and a total price, linked to the orders made for it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    /// <summary>
    /// Validation and display annotations for these properties come from InventoryPackageMetaData.
    /// </summary>
    [MetadataType(typeof(InventoryPackageMetaData))]
    public class InventoryPackage
    {
        public InventoryPackage()
        {
            this.InventoryOrders = new HashSet<InventoryOrder>();
        }

        public int Id { get; set; }
        public string ItemList { get; set; }
        public string ItemPriceList { get; set; }
        public int GradeId { get; set; }
        public string PackageName { get; set; }
        public double PackagePrice { get; set; }
        public double TotalPrice { get; set; }
    
        public virtual Grade Grade { get; set; }
        public virtual ICollection<InventoryOrder> InventoryOrders { get; set; }
    }
}
