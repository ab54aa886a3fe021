/*
 * Wraps a Database1Entities context to read and change Batch rows and to build a batch dropdown
 * list. Each instance has its own context, and every write calls SaveChanges at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class BatchDB
    {
        /// <summary>
        /// The context lives as long as this object, and the entities it returns stay tracked by it
        /// alone.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        public void AddBatch(Batch b)
        {
            DB.Batches.Add(b);
            DB.SaveChanges();
        }

        public List<Batch> GetAllBatches()
        {
            return DB.Batches.Select(x => x).ToList();
        }

        public Batch GetBatchById(int Id)
        {
            return DB.Batches.Where(x => x.Id == Id).FirstOrDefault();
        }

        /// <summary>
        /// Any exception from the lookup, Remove or SaveChanges is caught and reported as false, so
        /// the caller never learns the cause.
        /// </summary>
        public bool DeleteBatchById(int Id)
        {
            try
            {
                Batch b = DB.Batches.Where(x => x.Id == Id).FirstOrDefault();
                DB.Batches.Remove(b);
                DB.SaveChanges();
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Only Name is copied onto the tracked row; an Id with no row leaves bOld null, and the
        /// catch then returns false.
        /// </summary>
        public bool EditBatches(Batch b)
        {
                bool status = false;
            try{
                Batch bOld = DB.Batches.Find(b.Id);
                bOld.Name = b.Name;
                DB.SaveChanges();
                status = true;
            }
            catch(Exception ex)
            {

            }
            return status;
        }

        internal List<SelectListItem> GetBatchSelectList()
        {
            List<Batch> modelBatch = DB.Batches.Select(x => x).ToList();
            List<SelectListItem> list = new List<SelectListItem>();
            foreach(Batch b in modelBatch)
            {
                // The Id becomes the option value by string concatenation, so Id 7 becomes "7".
                list.Add(new SelectListItem()
                    {
                        Text = b.Name,
                        Value = b.Id + ""
                    });
            }
            return list;
        }
    }
}
