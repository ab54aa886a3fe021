/*
 * Reads student leave records whose date range covers today, joins each one to its student, and
 * returns them as StudentLeavesViewModel lists. All three query methods use the same query and
 * differ only in the Status filter: null, true or false. Each method runs its query in one step
 * with ToList, then copies the anonymous rows into view models in memory. All three methods use
 * the context held by the instance, so calls on one instance share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentLeavesViewModelDB
    {
        /// <summary>
        /// Created once for each instance and used by all three query methods.
        /// </summary>
        private Database1Entities DB = new Database1Entities();

        /// <summary>
        /// Returns leaves active today whose Status is null. The other two methods filter on true
        /// and false, so no row appears in more than one of the three lists.
        /// </summary>
        public List<StudentLeavesViewModel> GetAllStudentLeaves()
        {
            List<StudentLeavesViewModel> studentLeavesViewModels = new List<StudentLeavesViewModel>();
            // Dropping the time of day makes the range test compare against midnight. If today is
            // day 10, a leave from day 8 to day 10 matches, but one ending on day 9 does not.
            DateTime todayDate = DateTime.Now.Date;

            // This is an inner join, so a leave whose StudentId matches no student is left out.
            // The full name is the four name parts joined by single spaces; for example, parts A,
            // B, C and D give "A B C D".
            var ResultAll = (from leav in DB.StudentLeaves
                     join std in DB.Students on leav.StudentId equals std.Id
                     where leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate
                     && leav.Status==null
                     select new { LeaveId = leav.Id, StudentId = std.Id, StudentName = std.FirstName + " " +
                     std.SecondName + " " + std.ThirdName + " " + std.FourthName, LeaveReason = leav.Reason, LeaveDiscription = leav.Discription,
                         LeaveStatus = leav.StatusDiscription, LeaveFrom = leav.LeaveStart, leav.LeaveEnd}).ToList();


            // Copies each row field by field. LeaveFrom maps to LeaveStart and LeaveDiscription
            // maps to Discription, and the StatusDiscription text is carried over unchanged.
            foreach (var item in ResultAll)
            {
                studentLeavesViewModels.Add(new StudentLeavesViewModel()
                {
                     LeaveId=item.LeaveId,   
                     StudentId = item.StudentId,
                    StudentName=item.StudentName,
                    LeaveReason=item.LeaveReason,
                    Discription=item.LeaveDiscription,
                    LeaveStart=item.LeaveFrom,
                    LeaveEnd=item.LeaveEnd,
                    StatusDiscription=item.LeaveStatus
                });
            }
            return studentLeavesViewModels;
        }

        /// <summary>
        /// Same query as GetAllStudentLeaves, but keeps rows whose Status is true. The list is
        /// returned typed as object, so callers must cast it to List&lt;StudentLeavesViewModel&gt;
        /// to use it as a list.
        /// </summary>
        internal object GetAllAcceptedStudentsLeaves()
        {
            List<StudentLeavesViewModel> studentLeavesViewModels = new List<StudentLeavesViewModel>();
            DateTime todayDate = DateTime.Now.Date;

            var ResultAll = (from leav in DB.StudentLeaves
                             join std in DB.Students on leav.StudentId equals std.Id
                             where leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate
                             && leav.Status == true
                             select new
                             {
                                 LeaveId = leav.Id,
                                 StudentId = std.Id,
                                 StudentName = std.FirstName + " " +
                          std.SecondName + " " + std.ThirdName + " " + std.FourthName,
                                 LeaveReason = leav.Reason,
                                 LeaveDiscription = leav.Discription,
                                 LeaveStatus = leav.StatusDiscription,
                                 LeaveFrom = leav.LeaveStart,
                                 leav.LeaveEnd
                             }).ToList();

            foreach (var item in ResultAll)
            {
                studentLeavesViewModels.Add(new StudentLeavesViewModel()
                {
                    LeaveId = item.LeaveId,
                    StudentId = item.StudentId,
                    StudentName = item.StudentName,
                    LeaveReason = item.LeaveReason,
                    Discription = item.LeaveDiscription,
                    LeaveStart = item.LeaveFrom,
                    LeaveEnd = item.LeaveEnd,
                    StatusDiscription = item.LeaveStatus
                });
            }
            return studentLeavesViewModels;
        }

        /// <summary>
        /// Same query again, keeping rows whose Status is false; this method also returns the list
        /// typed as object.
        /// </summary>
        internal object GetAllRejectedStudentsLeaves()
        {
            List<StudentLeavesViewModel> studentLeavesViewModels = new List<StudentLeavesViewModel>();
            DateTime todayDate = DateTime.Now.Date;

            var ResultAll = (from leav in DB.StudentLeaves
                             join std in DB.Students on leav.StudentId equals std.Id
                             where leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate
                             && leav.Status == false
                             select new
                             {
                                 LeaveId = leav.Id,
                                 StudentId = std.Id,
                                 StudentName = std.FirstName + " " +
                          std.SecondName + " " + std.ThirdName + " " + std.FourthName,
                                 LeaveReason = leav.Reason,
                                 LeaveDiscription = leav.Discription,
                                 LeaveStatus = leav.StatusDiscription,
                                 LeaveFrom = leav.LeaveStart,
                                 leav.LeaveEnd
                             }).ToList();

            foreach (var item in ResultAll)
            {
                studentLeavesViewModels.Add(new StudentLeavesViewModel()
                {
                    LeaveId = item.LeaveId,
                    StudentId = item.StudentId,
                    StudentName = item.StudentName,
                    LeaveReason = item.LeaveReason,
                    Discription = item.LeaveDiscription,
                    LeaveStart = item.LeaveFrom,
                    LeaveEnd = item.LeaveEnd,
                    StatusDiscription = item.LeaveStatus
                });
            }
            return studentLeavesViewModels;
        }
    }
}
