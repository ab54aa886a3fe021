/*
 * Records daily employee attendance from two comma-separated strings of employee ids.
 * MarkAttendence creates one row per employee for a date, and EditAttendence rewrites the rows
 * already stored for that date. Both stage their changes in the shared context and save once at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class EmployeeAttendenceDB
    {
        /// <summary>
        /// A context owned by this instance and shared by both methods, so it lives as long as the
        /// object.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        /// <summary>
        /// Adds rows without looking for rows already stored for the date. For example, presents
        /// "3,7" and lates "7" give employee 3 "P", employee 7 "L" and any other employee "A".
        /// Spaces are not trimmed, so "3, 7" does not match employee 7.
        /// </summary>
        internal void MarkAttendence(string presents, string lates, DateTime date)
        {

            List<Employee> empList = new EmployeeDB().GetAllEmployees();

            foreach (var item in empList)
            {
                EmployeeAttendence emp = new EmployeeAttendence();
                emp.Date = date;

                emp.EmployeeId = item.Id;

                // Whole ids are matched in the comma list; the late check runs last, so late wins
                // over present.
                if (presents.Split(',').Contains("" + item.Id))
                {
                    emp.Attendance = "P";
                }
                else
                {
                    emp.Attendance = "A";
                }

                if (lates.Split(',').Contains("" + item.Id))
                {
                    emp.Attendance = "L";
                }

                DB.EmployeeAttendences.Add(emp);

            }

            DB.SaveChanges();
        }
        internal void EditAttendence(string presentEmployees, string lateEmployees,DateTime date)
        {
            // The dates are compared for exact equality, including the time part, so the date
            // passed in must match the stored value.
            List<EmployeeAttendence> attendList = DB.EmployeeAttendences.Where(x => x.Date == date).ToList();

            foreach (var item in attendList)
            {
                if (presentEmployees.Split(',').Contains("" + item.EmployeeId))
                {
                    item.Attendance = "P";
                }
                else
                {
                    item.Attendance = "A";
                }

                if (lateEmployees.Split(',').Contains("" + item.EmployeeId))
                {
                    item.Attendance = "L";
                }


            }

            DB.SaveChanges();
        }
    }
}
