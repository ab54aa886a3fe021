/*
 * Reads employee leave records, joins each one to its employee's name, and returns them as
 * EmployeesLeavesViewModel lists. Three methods keep only leaves whose date range covers today,
 * and they differ only in whether the nullable Status is null, true or false. The fourth method
 * returns every leave of one employee with no date filter and turns Status into an integer. All
 * four query through the single Database1Entities context held by the instance. Each one first
 * projects the rows into an anonymous type inside the query, then copies them into view models in
 * memory.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Web;



namespace SchoolManagementSystem.Models

{

    public class EmployeesLeavesViewModelDB

    {

        /// <summary>
        /// Created once per instance of this class, so separate instances query through separate
        /// contexts.
        /// </summary>
        Database1Entities DB = new Database1Entities();



        // Gets all employee leaves for Pending leaves

        public List<EmployeesLeavesViewModel> GetAllEmployeesLeaves()

        {



            // Starts empty, so when no leave matches, the caller gets an empty list rather than
            // null.
            List<EmployeesLeavesViewModel> empLeave = new List<EmployeesLeavesViewModel>();


            // Only the date part is kept, so any time today becomes midnight. A leave from the 3rd
            // to the 5th with midnight-stored dates is then listed on the 3rd, 4th and 5th,
            // because both range ends are inclusive.
            DateTime todayDate = DateTime.Now.Date;



            // The inner join leaves out any leave whose EmployeeId matches no employee. Status ==
            // null keeps only undecided leaves, and ToList runs the query once and brings the rows
            // into memory.
            var todaysleaves = (from leav in DB.EmployeeLeaves

                                join emp in DB.Employees on leav.EmployeeId equals emp.Id

                               where  (leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate && leav.Status == null)

                               select new

                                {

                                    // The projection reads only these columns, and several names
                                    // differ from the view model's (LeaveFrom, LeaveDiscription,
                                    // LeaveStatus), so the loop below maps them back.
                                    LeaveId = leav.Id,

                                    EmployeeId = emp.Id,

                                    EmployeeName = emp.FullName,

                                    LeaveReason = leav.Reason,

                                    LeaveDiscription = leav.Discription,

                                    LeaveStatus = leav.StatusDiscription,

                                    LeaveFrom = leav.LeaveStart,

                                    LeaveEnd = leav.LeaveEnd

                                }).ToList();



            foreach (var item in todaysleaves)

            {

                // Copies each row field by field, and StatusDiscription gets the stored status
                // text. The view model's integer Status is not set in this method.
                empLeave.Add(new EmployeesLeavesViewModel()

                {

                    LeaveId = item.LeaveId,

                    EmployeeId = item.EmployeeId,

                    EmployeeName = item.EmployeeName,

                    LeaveReason = item.LeaveReason,

                    Discription = item.LeaveDiscription,

                    LeaveStart = item.LeaveFrom,

                    LeaveEnd = item.LeaveEnd,

                    StatusDiscription = item.LeaveStatus

                });

            }



            return empLeave;

        }



        // Gets all employee  Accepted leaves

        internal object GetAllAcceptedEmployeesLeaves()

        {



            // Same steps as the pending query, and only the Status filter differs.
            List<EmployeesLeavesViewModel> empLeave = new List<EmployeesLeavesViewModel>();


            DateTime todayDate = DateTime.Now.Date;



            // Status == true keeps only accepted leaves, so a null or false Status is left out,
            // and the inner join again drops leaves with no matching employee.
            var todaysleaves = (from leav in DB.EmployeeLeaves

                                join emp in DB.Employees on leav.EmployeeId equals emp.Id

                                where (leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate && leav.Status == true)

                                select new

                                {

                                    LeaveId = leav.Id,

                                    EmployeeId = emp.Id,

                                    EmployeeName = emp.FullName,

                                    LeaveReason = leav.Reason,

                                    LeaveDiscription = leav.Discription,

                                    LeaveStatus = leav.StatusDiscription,

                                    LeaveFrom = leav.LeaveStart,

                                    LeaveEnd = leav.LeaveEnd

                                }).ToList();



            foreach (var item in todaysleaves)

            {

                empLeave.Add(new EmployeesLeavesViewModel()

                {

                    LeaveId = item.LeaveId,

                    EmployeeId = item.EmployeeId,

                    EmployeeName = item.EmployeeName,

                    LeaveReason = item.LeaveReason,

                    Discription = item.LeaveDiscription,

                    LeaveStart = item.LeaveFrom,

                    LeaveEnd = item.LeaveEnd,

                    StatusDiscription = item.LeaveStatus

                });

            }



            // The declared return type is object, so a caller must cast to
            // List<EmployeesLeavesViewModel> to reach the items.
            return empLeave;

        }



        // Gets all employee Rejected leaves

        internal object GetAllRejectedEmployeesLeaves()

        {



            List<EmployeesLeavesViewModel> empLeave = new List<EmployeesLeavesViewModel>();


            DateTime todayDate = DateTime.Now.Date;



            // Status == false keeps only rejected leaves, and a null (undecided) Status does not
            // match here.
            var todaysleaves = (from leav in DB.EmployeeLeaves

                                join emp in DB.Employees on leav.EmployeeId equals emp.Id

                                where (leav.LeaveStart <= todayDate && leav.LeaveEnd >= todayDate && leav.Status == false)

                                select new

                                {

                                    LeaveId = leav.Id,

                                    EmployeeId = emp.Id,

                                    EmployeeName = emp.FullName,

                                    LeaveReason = leav.Reason,

                                    LeaveDiscription = leav.Discription,

                                    LeaveStatus = leav.StatusDiscription,

                                    LeaveFrom = leav.LeaveStart,

                                    LeaveEnd = leav.LeaveEnd

                                }).ToList();



            foreach (var item in todaysleaves)

            {

                empLeave.Add(new EmployeesLeavesViewModel()

                {

                    LeaveId = item.LeaveId,

                    EmployeeId = item.EmployeeId,

                    EmployeeName = item.EmployeeName,

                    LeaveReason = item.LeaveReason,

                    Discription = item.LeaveDiscription,

                    LeaveStart = item.LeaveFrom,

                    LeaveEnd = item.LeaveEnd,

                    StatusDiscription = item.LeaveStatus

                });

            }



            // As with the accepted list, a caller must cast this object back to the list type.
            return empLeave;



        }





        // Gets all leaves for employee use

        public object GetAllEmployeesLeaves(int empId)

        {

            List<EmployeesLeavesViewModel> empLeave = new List<EmployeesLeavesViewModel>();     

            DateTime todayDate = DateTime.Now.Date;



            // There is no date filter here, so every leave of empId is returned, whether past,
            // current or future. An empId with no leaves, or with no matching employee, gives an
            // empty list.
            var todaysleaves = (from leav in DB.EmployeeLeaves join emp in DB.Employees on leav.EmployeeId equals emp.Id

                                where  emp.Id==empId

                                select new

                                {

                                    // The raw nullable Status is carried along so the loop can
                                    // tell undecided leaves from decided ones.
                                    LeaveId = leav.Id,

                                    EmployeeId = emp.Id,

                                    EmployeeName = emp.FullName,

                                    LeaveReason = leav.Reason,

                                    LeaveDiscription = leav.Discription,

                                    LeaveStatus = leav.StatusDiscription,

                                    LeaveFrom = leav.LeaveStart,

                                    LeaveEnd = leav.LeaveEnd,

                                    leav.Status

                                }).ToList();



            int Status;

            foreach (var item in todaysleaves)

            {

                // Reset for each row, so a value from the previous leave never carries over.
                Status = -1;

                // The mapping is null to -1, true to 1 and false to 0. For example, a leave stored
                // with Status false reaches the view model as 0.
                if (item.Status == null)

                {

                    Status = -1;

                }

                else if(item.Status == true)

                {

                    Status = 1;

                }

                else if(item.Status == false)

                {

                    Status = 0;

                }

                // Copies the same fields as the other methods, plus the integer Status worked out
                // above.
                empLeave.Add(new EmployeesLeavesViewModel()

                {

                    LeaveId = item.LeaveId,

                    EmployeeId = item.EmployeeId,

                    EmployeeName = item.EmployeeName,

                    LeaveReason = item.LeaveReason,

                    Discription = item.LeaveDiscription,

                    LeaveStart = item.LeaveFrom,

                    LeaveEnd = item.LeaveEnd,

                    StatusDiscription = item.LeaveStatus,

                    Status= Status

                });

            }



            // The list keeps the order in which the query returned the rows, because no sorting is
            // applied.
            return empLeave;

        }



    }

}
