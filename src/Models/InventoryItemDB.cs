/*
 * Stores and queries inventory items through a context owned by the instance. EditItem copies
 * fields onto the tracked row, and copies the uniform size only when the item's category id equals
 * the id that InventoryCategoryDB finds for the name fragment "uniform". Other methods filter
 * items by grade, join them to categories to pick books, or take one unit off each listed item.
 */
using SchoolManagementSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SchoolManagementSystem.Models
{
    public class InventoryItemDB
    {
        Database1Entities DB = new Database1Entities();
        public List<InventoryItem> GetAllInventoryItems()
        {
            return DB.InventoryItems.Select(x => x).ToList();
        }
        public void AddNewItem(InventoryItem item)
        {
            DB.InventoryItems.Add(item);
            DB.SaveChanges();
        }
        public void EditItem(InventoryItem item)
        {
            var temp = DB.InventoryItems.Find(item.Id);
            temp.ItemName = item.ItemName;
            temp.GradeId = item.GradeId;
            temp.ItemCategory = item.ItemCategory;
            temp.PurchasedPrice = item.PurchasedPrice;
            temp.SalePrice = item.SalePrice;
            temp.Quantity = item.Quantity;
            // A new InventoryCategoryDB opens its own context for this lookup; if no category name
            // contains "uniform", the lookup gives 0, and the size is then copied only for an item
            // whose category id is 0.
            if (item.ItemCategory == new InventoryCategoryDB().GetCategoryIdByName("uniform"))
            {
                temp.UniformSize = item.UniformSize;
            }
            DB.SaveChanges();
        }

        public void DeleteItem(int id)
        {
            DB.InventoryItems.Remove(DB.InventoryItems.Find(id));
            DB.SaveChanges();
        }
        internal InventoryItem GetItemById(int id)
        {
            // Gives null when no item has this id.
            return DB.InventoryItems.FirstOrDefault(x => x.Id == id);
        }
        /// <summary>
        /// Every item of grade id in any category whose name contains "BOOK".
        /// </summary>
        internal List<InventoryItem> GetAllBooksInGrade(int id)
        {
            var joinedTable =
                DB.InventoryItems
                    .Join(DB.InventoryCategories,
                            item => item.ItemCategory,
                            categ => categ.Id,
                            (item, categ) => new { item, categ });
            var whereTable = joinedTable
                .Where(x => x.categ.CategoryName.ToUpper().Contains("BOOK") && x.item.GradeId == id);
            var selec = whereTable.Select(x => x.item).ToList();



            return selec;            
        }

        internal List<InventoryItem> GetAllInventoryItemsInGrade(int id)
        {
            return DB.InventoryItems.Where(item => item.GradeId == id).ToList();
        }

        internal void DecreaseItemsQuantity(string items)
        {
            // Expects a comma-separated id list such as "3,5,3"; each entry takes one unit off
            // that item, so item 3 drops by 2, and each change is saved before the next entry is
            // read.
            var arr = items.Split(new[] { ',' });
            foreach (var item in arr)
            {
                var inventoryItem = DB.InventoryItems.Find(int.Parse(item));
                inventoryItem.Quantity -= 1;
                DB.SaveChanges();
            }
        }

        internal int GetItemsQuantity(int id)
        {
            return DB.InventoryItems.Find(id).Quantity;
        }
    }
}
