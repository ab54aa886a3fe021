/*
 * Adds inventory orders and lists the ones still pending, saving each new order at once through
 * the instance's own context.
 */
using SchoolManagementSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SchoolManagementSystem.Models
{
    public class InventoryOrderDB
    {
        Database1Entities DB = new Database1Entities();

        internal void AddNewOrder(InventoryOrder iOrder)
        {
            DB.InventoryOrders.Add(iOrder);
            DB.SaveChanges();
        }

        internal List<InventoryOrder> GetAllPendingInventoryOrders()
        {
            // Status is compared after upper-casing, so "Pending" and "pending" both count.
            return DB.InventoryOrders.Where(x => x.OrderStatus.ToUpper().Equals("PENDING")).ToList();
        }
    }
}
