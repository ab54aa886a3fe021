/*
 * Display row for an inventory package: its item names joined into one string, grade name, package
 * and total prices, and whether it can be ordered.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class InventoryPackageViewModel
    {
        public int Id { get; set; }
        public string ItemsNames { get; set; }
        public string GradeName { get; set; }
        public string PackageName { get; set; }
        public double PackagePrice { get; set; }
        public double TotalPrice { get; set; }
        public bool CanOrder { get; set; }

        public List<InventoryPackageViewModel>GetInventoryPackageViewModel(List<InventoryPackage>iPackList)
        {
            return null;
        }

    }
}
