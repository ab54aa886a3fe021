/*
 * Saves fee breakdown rows for grades and reads back all rows for a given grade.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GradeFeeDB
    {

        Database1Entities  DB = new Database1Entities();
        /// <summary>
        /// Each item is saved as soon as it is added, so if a later save fails, the earlier items
        /// stay stored. The returned list holds the same objects that were passed in, in input
        /// order.
        /// </summary>
        public List<GradeFee> AddNewGradeFeeByList(ICollection<GradeFee> list)
        {
            var newList = new List<GradeFee>();

            foreach(var item in list)
            {
              DB.GradeFees.Add(item);
              DB.SaveChanges();
              newList.Add(item);
            }
            DB.SaveChanges();
            return newList;
        }

        internal List<GradeFee> GetAllFeeBreakDownsInGrade(int gradeId)
        {
            List<GradeFee> list = DB.GradeFees.Where(x => x.GradeId == gradeId).ToList();
            return list;
        }
    }
}
