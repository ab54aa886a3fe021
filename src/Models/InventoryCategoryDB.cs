/*
 * Reads and writes inventory categories through one Database1Entities context per instance, so
 * rows found by one method stay tracked for a later SaveChanges on the same instance. Each add,
 * delete and edit saves at once. GetCategorySelectList turns the category list into dropdown
 * entries, and lookups go by id or by a name fragment.
 */
using SchoolManagementSystem.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class InventoryCategoryDB
    {
        /// <summary>
        /// Created with the object and kept for its whole life; EditCategory relies on this same
        /// context tracking the row that Find returned.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        public List<InventoryCategory> GetCategoryList()
        {  
            var list = DB.InventoryCategories.Select(x => x).ToList();
            return list;
        }
        public void AddNewCategory(InventoryCategory cat)
        {
            DB.InventoryCategories.Add(cat);
            DB.SaveChanges();
        }
        public void DeleteCategory(int id)
        {
            DB.InventoryCategories.Remove(DB.InventoryCategories.Find(id));
            DB.SaveChanges();
        }
        public void EditCategory(InventoryCategory cat)
        {
            // Only the name is copied onto the tracked row; the other fields of the passed object
            // are ignored.
            var temp = DB.InventoryCategories.Find(cat.Id);
            temp.CategoryName = cat.CategoryName;
            DB.SaveChanges();
        }
        public List<SelectListItem> GetCategorySelectList()
        {
            var list = GetCategoryList();

            var selectList = new List<SelectListItem>();

            foreach (var item in list)
            {
                // The id is stored as text in Value, so id 7 becomes "7".
                selectList.Add(new SelectListItem
                {
                    Text = item.CategoryName,
                    Value = "" + item.Id
                });
            }

            return selectList;
        }

        internal InventoryCategory GetInventoryCategory(int id)
        {
            return DB.InventoryCategories.Find(id);
        }

        internal string GetCategoryNameById(int categoryId)
        {
            // FirstOrDefault gives null for an unknown id, and that null is passed on as the name.
            var categ = DB.InventoryCategories.FirstOrDefault(x => x.Id == categoryId);
            if (categ == null)
            {
                return null;
            }
            return categ.CategoryName;
        }

        internal int GetCategoryIdByName(string categName)
        {
            // The match is a case-insensitive substring, so the first category whose name contains
            // the text wins; with no match the id is 0.
            return DB.InventoryCategories.Where(x => x.CategoryName.ToUpper().Contains(categName.ToUpper())).Select(x => x.Id).FirstOrDefault();
        }
    }
}
