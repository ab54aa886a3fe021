/*
 * Manages inventory packages; each package keeps its items as a comma-separated string of item ids
 * in ItemList. The view-model methods join packages to grades, then split ItemList and fetch every
 * item through a fresh InventoryItemDB to build a display string of item names. The list that
 * covers all grades also marks a package orderable only when none of its items has a quantity of 0
 * or below. Edits copy fields onto the row tracked by this instance's context.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Web.UI;

namespace SchoolManagementSystem.Models
{
    public class InventoryPackageDB
    {
        Database1Entities DB = new Database1Entities();
        public void AddNewInventoryPackage(InventoryPackage iPack)
        {
            DB.InventoryPackages.Add(iPack);
            DB.SaveChanges();
        }

        /// <summary>
        /// Builds view models for one grade; names are joined by spaces, so items "Pen" and "Book"
        /// give "Pen Book ".
        /// </summary>
        public List<InventoryPackageViewModel> GetInventoryPackageViewModelInGrade(int gradeId)
        {
            List<InventoryPackageViewModel> list = new List<InventoryPackageViewModel>();

            var joinedTable =
                DB.InventoryPackages
                   .Join(
                        DB.Grades,
                        iPack => iPack.GradeId,
                        grade => grade.Id,
                        (iPack, grade) => new { iPack, grade });

            // The inner join drops packages whose GradeId matches no grade, so only packages with
            // an existing grade are listed.
            var packages = joinedTable
                       .Where(p => p.grade.Id == gradeId)
                       .Select(pc => new { pc.grade, pc.iPack })
                       .ToList();
            
            foreach (var t in packages)
            {
                var items = t.iPack.ItemList.Split(new[] { ',' });
                var str = "";
                foreach (var item in items)
                {
                    // Each id creates a new InventoryItemDB, so every item costs its own context
                    // and query.
                    var inventoryItem = new InventoryItemDB().GetItemById(int.Parse(item));
                    str = str + inventoryItem.ItemName + " ";
                }
                list.Add(new InventoryPackageViewModel
                {
                    Id = t.iPack.Id,
                    GradeName = t.grade.Name,
                    PackageName = t.iPack.PackageName,
                    PackagePrice = t.iPack.PackagePrice,
                    TotalPrice = t.iPack.TotalPrice,
                    ItemsNames = str
                });
            }
            return list;
        }

        public List<InventoryPackageViewModel> GetInventoryPackageViewModel()
        {
            List<InventoryPackageViewModel> list = new List<InventoryPackageViewModel>();

            var joinedTable =
                DB.InventoryPackages
                    .Join(
                        DB.Grades,
                        iPack => iPack.GradeId,
                        grade => grade.Id,
                        (iPack, grade) => new { grade, iPack });

            var packages = joinedTable
                       .Select(pc => new { pc.grade, pc.iPack })
                       .ToList();

            foreach (var t in packages)
            {
                var items = t.iPack.ItemList.Split(new[] { ',' });
                // The string starts with a bar, and each item then adds its name, a space, its
                // size and " | ". A shirt of size M and a tie with no size give "|Shirt M | Tie  |
                // ".
                var str = "|";
                var canOrder = true;
                foreach (var item in items)
                {
                    var inventoryItem = new InventoryItemDB().GetItemById(int.Parse(item));
                    // One item without stock is enough to block ordering; the loop still goes on
                    // so that the full name string is built.
                    if (inventoryItem.Quantity <= 0)
                    {
                        canOrder = false;
                        
                    }
                    str = str + inventoryItem.ItemName + " " + inventoryItem.UniformSize + " | ";
                }
                list.Add(new InventoryPackageViewModel
                {
                    Id = t.iPack.Id,
                    GradeName = t.grade.Name,
                    PackageName = t.iPack.PackageName,
                    PackagePrice = t.iPack.PackagePrice,
                    TotalPrice = t.iPack.TotalPrice,
                    ItemsNames = str,
                    CanOrder = canOrder
                });
            }
            return list;
        }

        /// <summary>
        /// Returns null when the package is missing; items with no stock left are listed too.
        /// </summary>
        public List<InventoryItem> GetAllItemsInPackage(int packageId)
        {
            var package = DB.InventoryPackages.Find(packageId);
            if (package == null)
            {
                return null;
            }
            var list = new List<InventoryItem>();
            // Ids are read in order, so a repeated id puts the same item in the list twice, and an
            // id with no item adds a null entry.
            var arr = package.ItemList.Split(new[] { ',' });
            foreach (var item in arr)
            {
                list.Add(new InventoryItemDB().GetItemById(int.Parse(item)));
            }
            return list;
        }

        internal InventoryPackage GetInventoryPackageById(int id)
        {
            return DB.InventoryPackages.Find(id);
        }

        internal void EditInventoryPackage(InventoryPackage iPack)
        {
            // GradeId is not copied, so an edit keeps the package's grade.
            var temp = DB.InventoryPackages.Find(iPack.Id);
            temp.ItemList = iPack.ItemList;
            temp.ItemPriceList = iPack.ItemPriceList;
            temp.PackageName = iPack.PackageName;
            temp.PackagePrice = iPack.PackagePrice;
            temp.TotalPrice = iPack.TotalPrice;
            DB.SaveChanges();
        }

        internal void DeleteInventoryPackage(int id)
        {
            DB.InventoryPackages.Remove(DB.InventoryPackages.Find(id));
            DB.SaveChanges();
        }
    }
}
