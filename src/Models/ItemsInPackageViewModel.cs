/*
 * One item's row within a package: names, purchase and sale prices, and its in-package price,
 * filled by PackageItemsViewModel.GetPackageItems.
 */
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class ItemsInPackageViewModel
    {
        public int ItemId { get; set;}
        public string ItemName { get; set; }
        public string ItemCategoryName { get; set; }
        public string GradeName { get; set; }
        public double PurchasedPrice { get; set; }
        public double SalePrice { get; set; }
        public string UniformSize { get; set; }
        public double PackagePrice { get; set; }
    }
}
