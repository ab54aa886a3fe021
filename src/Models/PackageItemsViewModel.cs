/*
 * Describes an inventory package with its item rows and builds that description from the package
 * and item tables.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class PackageItemsViewModel
    {
        public List<ItemsInPackageViewModel> ItemsList { get; set; }
        public int PackageId { get; set; }
        public double ItemsPackagePrice { get; set; }
        public int GradeId { get; set; }
        public string PackageName { get; set; }
        public double PackagePrice { get; set; }
        public double TotalPrice { get; set; }

        /// <summary>
        /// Returns a new model instead of filling this instance; ItemsPackagePrice and PackagePrice
        /// both receive the package's PackagePrice.
        /// </summary>
        public PackageItemsViewModel GetPackageItems(int packageId)
        {
            List<InventoryItem> items = new InventoryPackageDB().GetAllItemsInPackage(packageId);
            InventoryPackage package = new InventoryPackageDB().GetInventoryPackageById(packageId);
            PackageItemsViewModel packageItemsViewModel = new PackageItemsViewModel();

            packageItemsViewModel.PackageId = package.Id;
            packageItemsViewModel.ItemsPackagePrice = package.PackagePrice;
            packageItemsViewModel.GradeId = package.GradeId;
            packageItemsViewModel.PackageName = package.PackageName;
            packageItemsViewModel.PackagePrice = package.PackagePrice;
            packageItemsViewModel.TotalPrice = package.TotalPrice;

            // ItemPriceList is comma-separated, and its entries pair with items by position in the
            // order GetAllItemsInPackage returns them: "120,80" gives the first item 120 and the
            // second 80. Fewer entries than items throws, and a non-numeric entry fails
            // Double.Parse.
            string[] pricelist = package.ItemPriceList.Split(',');
            int i = 0;

            packageItemsViewModel.ItemsList = new List<ItemsInPackageViewModel>();

            foreach (InventoryItem item in items)
            {
                // Category and grade names are looked up per item; a null GradeId throws at
                // .Value, and UniformSize is left unset.
                packageItemsViewModel.ItemsList.Add(new ItemsInPackageViewModel()
                {
                    ItemId = item.Id,
                    ItemName = item.ItemName,
                    ItemCategoryName = new InventoryCategoryDB().GetCategoryNameById(item.ItemCategory),
                    GradeName = new GradeDB().GetGradeNameById(item.GradeId.Value),
                    PurchasedPrice = item.PurchasedPrice,
                    SalePrice = item.SalePrice,
                    PackagePrice=Double.Parse(pricelist[i++])
                });
            }

            return packageItemsViewModel;
        }
    }
}
