/*
 * Entity for a named inventory category and its items, whose collection starts empty instead of
 * null.
 */
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public class InventoryCategory
    {
        public InventoryCategory()
        {
            this.InventoryItems = new HashSet<InventoryItem>();
        }

        public int Id { get; set; }
        public string CategoryName { get; set; }
    
        public virtual ICollection<InventoryItem> InventoryItems { get; set; }
    }
}
