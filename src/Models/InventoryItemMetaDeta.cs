/*
 * Validation attributes for inventory item input: name, category and grade are required, and the
 * prices and the quantity may not be negative.
 */
using System.ComponentModel.DataAnnotations;


namespace SchoolManagementSystem.Models
{
    /// <summary>
    /// A Quantity of 0 is valid input.
    /// </summary>
    public class InventoryItemMetaDeta 
    {

        
        [Required]
        public string ItemName
        {
            get;
            set;
        }
        [Required]
        public int ItemCategory
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so a missing grade reaches Required as null instead of becoming 0.
        /// </summary>
        [Required]
        public int? GradeId
        {
            get;
            set;
        }
        [Required,Range(0.0,double.MaxValue)]
        public double PurchasedPrice
        {
            get;
            set;
        }
        [Required, Range(0.0, double.MaxValue)]
        public double SalePrice
        {
            get;
            set;
        }
        [Required, Range(0, int.MaxValue)]
        public int Quantity
        {
            get;
            set;
        }
    }
}
