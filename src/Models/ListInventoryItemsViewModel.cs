/*
 * Turns stored inventory items into display rows. It resolves category and grade ids to names,
 * fills in an empty size and marks whether each item can be ordered.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class ListInventoryItemsViewModel
    {
        public int Id { get; set; }
        public string ItemName { get; set; }
        public string ItemCategoryName { get; set; }
        public string GradeName { get; set; }
        public double PurchasedPrice { get; set; }
        public double SalePrice { get; set; }
        public int Quantity { get; set; }
        public string UniformSize { get; set; }
        public bool CanOrder { get; set; }

        public List<ListInventoryItemsViewModel> GetInventoryItemsViewModel(List<InventoryItem> itemList)
        {
            List<ListInventoryItemsViewModel> listItemsVM = new List<ListInventoryItemsViewModel>();
            GradeDB gDB = new GradeDB();
            InventoryCategoryDB cDB = new InventoryCategoryDB();

            for(int i=0;i<itemList.Count;i++)
            {
                // A null size is shown as a single space, so the column is never null.
                string size = " ";

                if (itemList[i].UniformSize != null)
                {
                    size = itemList[i].UniformSize;
                }

                bool canOrder = true;
                // Zero or negative stock blocks ordering. For example, quantity 0 gives false and
                // 5 gives true.
                if (itemList[i].Quantity <= 0)
                {
                    canOrder = false;
                }

                // The category and grade names are looked up once for every item. A null GradeId
                // makes .Value throw InvalidOperationException.
                listItemsVM.Add(new ListInventoryItemsViewModel { Id=itemList[i].Id,ItemName=itemList[i].ItemName,ItemCategoryName=cDB.GetCategoryNameById(itemList[i].ItemCategory),GradeName=gDB.GetGradeNameById(itemList[i].GradeId.Value),PurchasedPrice=itemList[i].PurchasedPrice,SalePrice=itemList[i].SalePrice,Quantity=itemList[i].Quantity,UniformSize=size,CanOrder=canOrder  });
            }

            return listItemsVM;
        }
    }
}
