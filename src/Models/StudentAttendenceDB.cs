/*
 * Records daily class attendance as one row per pupil, coded P (present), A (absent) or L (late),
 * through an entity context shared by all methods of an instance. MarkAttendence adds fresh rows
 * for every pupil on the class roster. EditAttendence rewrites the codes on rows already stored
 * for that class and date. IsAlreadyMarked reports whether such rows exist, which tells a caller
 * which of the two applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
namespace SchoolManagementSystem.Models
{
    public class StudentAttendenceDB
    {
        /// <summary>
        /// Changes collect in this context and reach the database only at the SaveChanges call that
        /// ends each method.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        public void MarkAttendence(string ids, string lates, int classId, DateTime date)
        {
            // The roster from StudentDB decides which pupils get a row, so a pupil missing from
            // the class gets none even if listed in ids.
            List<Student> list = new StudentDB().GetAllStudentsByClassId(classId);
            StudentAttendence attendance;

            foreach (var std in list)
            {
                attendance = new StudentAttendence();
                attendance.Date = date;
                attendance.ClassId = classId;
                attendance.StudentId = std.Id;

                // Whole ids are matched in the comma list; a pupil found in neither list is marked absent.
                if (ids.Split(',').Contains(std.Id + ""))
                {
                    attendance.Attendance = "P";
                }
                else
                {
                    attendance.Attendance = "A";
                }

                // The late check runs after present/absent, so an id in both lists ends as L; with
                // ids "3,5" and lates "5", pupil 5 gets L and pupil 7 gets A.
                if (lates.Split(',').Contains(std.Id + ""))
                {
                    attendance.Attendance = "L";
                }
                DB.StudentAttendences.Add(attendance);
            }

            // A single save writes the whole class's rows together.
            DB.SaveChanges();

        }

        internal void EditAttendence(string presentStudents, string lateStudents, int classId, DateTime date)
        {
            // Date is compared exactly, so the time part must equal the stored value for rows to
            // match.
            List<StudentAttendence> list = DB.StudentAttendences.Where(x => x.ClassId == classId && x.Date == date).ToList();

            foreach (var std in list)
            {

                if (presentStudents.Split(',').Contains(std.StudentId + ""))
                {
                    std.Attendance = "P";
                }
                else
                {
                    std.Attendance = "A";
                }

                if (lateStudents.Split(',').Contains(std.StudentId + ""))
                {
                    std.Attendance = "L";
                }
            }

            DB.SaveChanges();
        }



        internal bool IsAlreadyMarked(int classId, DateTime date)
        {
            // True as soon as one row exists for the class and date.
            return DB.StudentAttendences.Any(x => x.ClassId == classId && x.Date == date);
        }
    }
}
