/*
 * Stores and queries employee leave records through one Entity Framework context held by each
 * instance. A leave is added as given, then marked approved or rejected by its id, and every
 * change is saved at once. Lookups select leaves whose start and end dates enclose a given day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class EmployeeLeavesDB
    {
        Database1Entities DB = new Database1Entities();
        internal EmployeeLeave GetEmployeeLeave(int empId, DateTime date) 
        {
            // Only approved leaves (Status true) match, and both ends are inclusive, so a leave
            // ending on date still counts.
            var employeeLeave = DB.EmployeeLeaves.Where(x => x.EmployeeId == empId && x.LeaveEnd >= date && x.LeaveStart <= date && x.Status == true).FirstOrDefault();
            return employeeLeave;
        }

        internal void GrantEmployeeLeave(EmployeeLeave leave)
        {
            DB.EmployeeLeaves.Add(leave);
            DB.SaveChanges();
        }

        internal List<EmployeeLeave> GetAllEmployeesLeaves()
        {
            var today = DateTime.Now.Date;
            // Status is not filtered here, so pending and rejected leaves covering today are
            // returned too.
            var result = DB.EmployeeLeaves.Where(x => x.LeaveStart <= today && x.LeaveEnd >= today).ToList();
            return result;
        }

        internal bool RejectRequest(int leaveId, string statusDiscription)
        {
            EmployeeLeave leave = DB.EmployeeLeaves.Find(leaveId);
            // An unknown id returns false without saving anything; ApproveRequest does the same.
            if (leave == null)
                return false;
            leave.Status = false;
            leave.StatusDiscription = statusDiscription;
            DB.SaveChanges();
            return true;
        }

        internal bool ApproveRequest(int leaveId, string status)
        {
            EmployeeLeave leave = DB.EmployeeLeaves.Find(leaveId);
            if (leave == null)
                return false;
            leave.StatusDiscription = status;
            leave.Status = true;
            DB.SaveChanges();
            return true;
        }
    }
}
