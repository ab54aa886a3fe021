/*
 * Builds daily attendance rows, either for the students of one class or for all employees. Each
 * row is an instance of this same class, which also runs the queries. The two unmarked builders
 * start every row as present and flag leave when a leave lookup for that person and date returns a
 * record. The two marked builders instead read the stored attendance codes for the date and keep
 * only people who have a record. Every row triggers its own leave query through a new
 * StudentLeavesDB or EmployeeLeavesDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class AttendenceViewModel
    {
        /// <summary>
        /// The field initializer runs for every instance, so each row object built below also
        /// constructs its own Database1Entities, although only the instance whose method is called
        /// queries through it.
        /// </summary>
        Database1Entities DB = new Database1Entities();

        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeePosition { get; set; }
        public string StudentName { get; set; }
        public string ClasName { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Present, Late and Leave are independent flags, so a row can be both present and on
        /// leave.
        /// </summary>
        public bool Present { get; set; }
        public bool Late { get; set; }
        public bool Leave { get; set; }
        public string LeaveReason { get; set; }

        public List< AttendenceViewModel> GetAttendanceViewModelByClassId(int classId , DateTime date) {

            // The class filter runs in the database and ToList materializes the students, so the
            // loop and the name concatenation run in memory.
            var students = DB.Students.Where(std => std.ClassId == classId).ToList();

            var list = new List<AttendenceViewModel>();



            foreach (var item in students)
            {
                // A null from the leave lookup means no leave for this student, class and date;
                // any record sets Leave and copies its Reason.
                var studentLeave = new StudentLeavesDB().GetStudentLeave(item.Id, classId, date);
                bool leave = false;
                string reason = null;
                if (studentLeave != null) {
                    reason = studentLeave.Reason;
                    leave = true;
                }





                // Every student starts as Present with Late false. The four name parts are joined
                // by single spaces, so a null part leaves a double space: first, second and fourth
                // parts only give "A B  D".
                list.Add(new AttendenceViewModel
                {
                    StudentId = item.Id,
                    StudentName = item.FirstName + " " + item.SecondName + " " + item.ThirdName + " " + item.FourthName,
                    Present = true,
                    Leave = leave,
                    LeaveReason = reason
                });
            }

            return list;
        }

        internal object GetEmployeeAttendanceViewModel(DateTime date)
        {
            // Loads every employee and matches leave by employee and date only, with no class
            // involved.
            var employees = DB.Employees.Select(emp => emp).ToList();



            var list = new List<AttendenceViewModel>();



            foreach (var item in employees)
            {
                var employeeLeave = new EmployeeLeavesDB().GetEmployeeLeave(item.Id, date);
                bool leave = false;
                string reason = null;
                if (employeeLeave != null)
                {
                    reason = employeeLeave.Reason;
                    leave = true;
                }





                list.Add(new AttendenceViewModel
                {
                    EmployeeId = item.Id,
                    EmployeeName = item.FullName,
                    EmployeePosition = item.Category,
                    Present = true,
                    Leave = leave,
                    LeaveReason = reason
                });
            }

            return list;
        }



        internal List<AttendenceViewModel> GetEmpMarkedAttendence(DateTime date)
        {
            // The inner join keeps only employees with an attendance record on this date, so
            // unmarked employees produce no row.
            var markedAtt = (from att in DB.EmployeeAttendences
                             join emp in DB.Employees on
                             att.EmployeeId equals emp.Id
                             where att.Date == date
                             select new
                             {
                                 EmployeeId = emp.Id,
                                 EmployeeName = emp.FullName,
                                 EmployeePosition = emp.Category,
                                 Present = att.Attendance
                             }).ToList();

            var list = new List<AttendenceViewModel>();



            foreach (var item in markedAtt)
            {
                var employeeLeave = new EmployeeLeavesDB().GetEmployeeLeave(item.EmployeeId, date);
                bool leave = false;
                string reason = null;
                if (employeeLeave != null)
                {
                    reason = employeeLeave.Reason;
                    leave = true;
                }


                bool present=true;

                bool late=false;

                // The check is case-sensitive: "A" means absent, "L" means late and not present,
                // and any other code, such as "P", keeps the default present.
                if (item.Present.Equals("A"))
                {
                    present = false;

                }

                if (item.Present.Equals("L")) {
                    present = false;
                    late = true;
                }



                list.Add(new AttendenceViewModel
                {
                    EmployeeId = item.EmployeeId,
                    EmployeeName = item.EmployeeName,
                    EmployeePosition = item.EmployeePosition,
                    Present = present,
                    Late = late,
                    Leave = leave,
                    LeaveReason = reason
                });
            }

            return list;
        }


        /// <summary>
        /// Builds rows only for students of the class with an attendance record on this date,
        /// decoding the stored P, A and L codes like GetEmpMarkedAttendence.
        /// </summary>
        internal List<AttendenceViewModel> GetMarkedAttendence(int classId, DateTime date)
        {
            // ToList ends the database query before the second Select, so the name concatenation
            // runs in memory; only students of this class with a record on the date are kept.
            var markedAtt = (from att in DB.StudentAttendences
                             join std in DB.Students on
                             att.StudentId equals std.Id
                             where att.ClassId == classId && att.Date == date
                             select new { std, Present = att.Attendance }).ToList()
                             .Select(x => new
                             {
                                 StudentId = x.std.Id,
                                 StudentName = x.std.FirstName + " " + x.std.SecondName + " " + x.std.ThirdName + " " + x.std.FourthName,
                                 x.Present
                             });

            var list = new List<AttendenceViewModel>();

            foreach (var item in markedAtt)
            {
                var studentLeave = new StudentLeavesDB().GetStudentLeave(item.StudentId, classId, date);

                list.Add(new AttendenceViewModel
                {
                    StudentId = item.StudentId,
                    StudentName = item.StudentName,
                    Present = item.Present.Equals("P"),
                    Late = item.Present.Equals("L"),
                    Leave = studentLeave != null,
                    LeaveReason = studentLeave != null ? studentLeave.Reason : null
                });
            }

            return list;
        }
    }
}
