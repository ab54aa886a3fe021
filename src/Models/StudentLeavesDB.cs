/*
 * Keeps pupil leave records and their review. GetStudentLeave finds a leave covering a given date
 * for a pupil in a class, but only once its Status is true. GrantStudentLeave stores a new record.
 * The admin methods list leaves spanning today and set Status and a description on a record found
 * by id, returning false when the id is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentLeavesDB
    {
        Database1Entities DB = new Database1Entities();

        #region Student 

        public StudentLeave GetStudentLeave(int stdId, int classId, DateTime date)
        {
            // Both ends are inclusive, so a leave from the 1st to the 5th covers both days; if
            // several match, the first is returned.
            StudentLeave leave = DB.StudentLeaves.Where(x => x.ClassId == classId && x.StudentId == stdId && x.LeaveEnd >= date && x.LeaveStart <= date && x.Status == true).FirstOrDefault();
            return leave;
        }

        internal void GrantStudentLeave(StudentLeave leave)
        {
            DB.StudentLeaves.Add(leave);
            DB.SaveChanges();
        }

        #endregion Student

        #region Admin

        internal List<StudentLeave> GetAllStudentsLeaves()
        {
            // There is no Status filter, so approved, rejected and undecided leaves are all
            // listed; the date comes from the server's local clock.
            List<StudentLeave> list = DB.StudentLeaves.Where(x=> x.LeaveStart<=DateTime.Now.Date && x.LeaveEnd >= DateTime.Now.Date).ToList();
            return list;
        }

        internal bool RejectRequest(int leaveId , string statusDiscription)
        {
            // Find looks the record up by primary key.
            StudentLeave studentLeave = DB.StudentLeaves.Find(leaveId);
            if (studentLeave == null)
            {
                return false;
            }
            // A false Status keeps this leave out of GetStudentLeave's results.
            studentLeave.Status = false;
            studentLeave.StatusDiscription = statusDiscription;
            DB.SaveChanges();
          return true;
        }

        internal bool ApproveRequest(int leaveId , string statusDiscription)
        {
            StudentLeave studentLeave = DB.StudentLeaves.Find(leaveId);
            if (studentLeave == null)
            {
                return false;
            }
            // A true Status makes this leave visible to GetStudentLeave for the dates it covers.
            studentLeave.Status = true;
            studentLeave.StatusDiscription = statusDiscription;

            DB.SaveChanges();
            return true;
        }

        #endregion Admin
    }
}
