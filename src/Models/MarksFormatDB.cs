/*
 * Stores and fetches MarksFormat rows. Most methods use the instance's shared context.
 * EditMarksFormat replaces rows inside a transaction and calls AddMarkFormat, which saves each
 * item. GetMarksFormatByExamId opens its own short-lived context and returns plain objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class MarksFormatDB
    {
        Database1Entities DB = new Database1Entities();
        internal void AddMarkFormat(MarksFormat mf)
        {
            DB.MarksFormats.Add(mf);
           
            DB.SaveChanges();
        }

        /// <summary>
        /// Gives the same rows as GetMarksFormatByExamId, but they stay tracked by the shared
        /// context and can lazy-load navigation properties. The catch only rethrows.
        /// </summary>
        internal List<MarksFormat> GetMarksFormat(int id)
        {
            List<MarksFormat> Mark = null;
            try
            {

                Mark = DB.MarksFormats.Where(x => x.ExamId == id).ToList();
                return Mark;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        internal MarksFormat GetMarksFormatById(int id)
        {
            // Find looks first among entities this context already tracks, then queries the
            // database. It returns null when no row has the id.
            return DB.MarksFormats.Find(id);
        }

        /// <summary>
        /// Replaces each format by deleting the stored row with its Id, then adding the item as
        /// new, so it gets a new Id. All in one transaction: on any error nothing changes and the
        /// caller gets the exception.
        /// </summary>
        internal void EditMarksFormat(List<MarksFormat> list)
        {
            using (var transaction = DB.Database.BeginTransaction())
            try
            {
                foreach (var item in list)
                {
                    MarksFormat ma = DB.MarksFormats.Find(item.Id);
                    // A null from Find for an unknown Id makes Remove throw ArgumentNullException.
                    // The catch then rolls back and rethrows.
                    DB.MarksFormats.Remove(ma);
                  
                }
                DB.SaveChanges();
                foreach (var item in list)
                {
                    // Each add calls SaveChanges on the same context, so it runs inside the open
                    // transaction and is undone by a rollback.
                    AddMarkFormat(item);
                    
                }
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw;
            }
        }

        internal List<MarksFormat> GetMarksFormatByExamId(int ExamId)
        {
            List<MarksFormat> mfs = null;

            using(Database1Entities DB =new Database1Entities())
            {
                // With proxies off, the rows come back as plain objects. Exam and StudentMarks
                // stay unloaded and cannot load after the context is disposed.
                DB.Configuration.ProxyCreationEnabled = false;
                mfs = DB.MarksFormats.Where(x => x.ExamId == ExamId).ToList();
            }
           
            return mfs;
        }
    }
}
