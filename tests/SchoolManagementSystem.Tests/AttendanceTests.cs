/*
 * Checks student and staff attendance end to end by posting forms as an admin or a teacher through
 * the shared Site fixture, then reading back the rendered tables. Each test makes its own uniquely
 * named class or staff and uses its own day offset, so tests on the shared database do not see
 * each other's marks. A student or employee left out of both the Present and Late fields counts as
 * Absent. The last test calls the attendance DB classes directly on a fresh database.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    /// <summary>
    /// Tests in the "Site" collection share one Site instance and do not run in parallel with each
    /// other.
    /// </summary>
    [Collection("Site")]
    public class AttendanceTests
    {
        readonly Site site;

        public AttendanceTests(Site site)
        {
            this.site = site;
        }

        /// <summary>A new class "name" in grade "G name" with students name1, name2, name3; returns the class id, then the student ids.</summary>
        internal static string[] NewClass(Site site, string name)
        {
            // Three statements run in one call: the class takes the grade's row id through
            // SQLite's last_insert_rowid, and the final SELECT returns the new class id. For
            // "Marka" this gives grade "G Marka" and students Marka1 to Marka3.
            string id = site.Sql("INSERT INTO Grades (Name) VALUES ('G " + name + "'); INSERT INTO Classes (GradeId, ClassName) VALUES (last_insert_rowid(), '" + name + "'); SELECT last_insert_rowid();");
            for (int i = 1; i <= 3; i++)
                site.Sql("INSERT INTO Students (FirstName, SecondName, ClassId) VALUES ('" + name + i + "', 'X', " + id + ");");
            return new[] { id }.Concat(site.Sql("SELECT Id FROM Students WHERE ClassId = " + id + " ORDER BY Id;").Split('\n')).ToArray();
        }

        /// <summary>The table row of the page that starts with name.</summary>
        internal static string Row(string page, string name)
        {
            // The space after name stops, for example, "Stama1" from matching a row for "Stama10".
            // The lazy .*? ends the match at the first </tr>, and no match gives an empty string.
            return Regex.Match(page, "<tr><td>" + name + " .*?</tr>").Value;
        }

        static string Day(int daysAgo)
        {
            // Dates are sent as yyyy-MM-dd text, counted back from today.
            return DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");
        }

        [Fact]
        public void MarkedAttendanceReadsBackTheSameInView()
        {
            var admin = site.Admin();
            string[] c = NewClass(site, "Marka");
            // Before any marking, the mark form comes up with every student checked as Present.
            string form = admin.Post("/Admin/MarkAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(3));
            Assert.Contains("name=\"Present\" value=\"" + c[1] + "\" checked=\"checked\"", form);

            // Marka1 is sent in neither list, so it should read back as Absent.
            admin.Post("/Admin/MarkAttendence", "ClassId", c[0], "Date", Day(3), "Present", c[2], "Late", c[3]);

            string view = admin.Post("/Admin/ViewAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(3));
            Assert.Contains("<td>Absent</td>", Row(view, "Marka1"));
            Assert.Contains("<td>Present</td>", Row(view, "Marka2"));
            Assert.Contains("<td>Late</td>", Row(view, "Marka3"));
            // The next plain view page repeats the last chosen class and date, but only once: the
            // visit after it ends on the select page.
            Assert.Contains(Row(view, "Marka3"), admin.Get("/Admin/ViewAttendence"));
            admin.Get("/Admin/ViewAttendence");
            Assert.Equal("/Admin/ViewAttendenceSelectDateClass", admin.Url);
            // Once a day is marked, choosing it again for marking leads to the edit form; an empty
            // date gives an error instead.
            Assert.Contains("action=\"/Admin/EditAttendence\"", admin.Post("/Admin/MarkAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(3)));
            Assert.Contains("Wrong Class Or Date Provided", admin.Post("/Admin/MarkAttendenceSelectDateClass2", "ClassId", c[0], "Date", ""));
        }

        [Fact]
        public void CorrectedAttendanceReadsBackChanged()
        {
            var admin = site.Admin();
            string[] c = NewClass(site, "Corra");
            admin.Post("/Admin/MarkAttendence", "ClassId", c[0], "Date", Day(4), "Present", c[1], "Present", c[2], "Present", c[3]);

            string form = admin.Post("/Admin/EditAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(4));
            // The edit form carries the class and date in hidden fields, so the edit post knows
            // which day it changes.
            Assert.Contains("name=\"ClassId\" type=\"hidden\" value=\"" + c[0] + "\"", form);
            Assert.Contains("name=\"Date\" type=\"hidden\" value=\"" + Day(4) + "\"", form);
            // The edit replaces the day's marks: Corra1 becomes Late, Corra2 stays Present, and
            // Corra3, now left out, turns Absent.
            admin.Post("/Admin/EditAttendence", "ClassId", c[0], "Date", Day(4), "Present", c[2], "Late", c[1]);

            string view = admin.Post("/Admin/ViewAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(4));
            Assert.Contains("<td>Late</td>", Row(view, "Corra1"));
            Assert.Contains("<td>Present</td>", Row(view, "Corra2"));
            Assert.Contains("<td>Absent</td>", Row(view, "Corra3"));
        }

        [Fact]
        public void TeacherMarksAClassAndMarkingItAgainOpensTheCorrection()
        {
            string[] c = NewClass(site, "Teaca");
            // The teacher is inserted straight into Employees with category Academic and then
            // signs in through the normal login form.
            site.Sql("INSERT INTO Employees (FullName, Gender, UserName, Password, Category) VALUES ('Att Teacher', 'Male', 'att.teacher', 'pw', 'Academic');");
            var teacher = new Client(site);
            teacher.Post("/Home/SignIn", "UserName", "att.teacher", "Password", "pw");
            teacher.Post("/Teacher/MarkAttendence", "ClassId", c[0], "Date", Day(5), "Present", c[1], "Late", c[2]);

            string form = teacher.Post("/Teacher/MarkAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(5));
            Assert.Contains("action=\"/Teacher/EditAttendence\"", form);
            Assert.Contains("name=\"Late\" value=\"" + c[2] + "\" checked=\"checked\"", form);
            teacher.Post("/Teacher/EditAttendence", "ClassId", c[0], "Date", Day(5), "Present", c[3]);

            string view = teacher.Post("/Teacher/ViewAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(5));
            Assert.Contains("<td>Absent</td>", Row(view, "Teaca1"));
            Assert.Contains("<td>Absent</td>", Row(view, "Teaca2"));
            Assert.Contains("<td>Present</td>", Row(view, "Teaca3"));
            Assert.Contains(Row(view, "Teaca3"), teacher.Get("/Teacher/ViewAttendence"));
            teacher.Get("/Teacher/ViewAttendence");
            Assert.Equal("/Teacher/ViewAttendenceSelectDateClass", teacher.Url);
            // A second edit that names only Teaca1 turns Teaca3, which was Present after the first
            // edit, back to Absent, so each edit resets everyone it does not list.
            teacher.Post("/Teacher/EditAttendence", "ClassId", c[0], "Date", Day(5), "Late", c[1]);
            view = teacher.Post("/Teacher/ViewAttendenceSelectDateClass2", "ClassId", c[0], "Date", Day(5));
            Assert.Contains("<td>Late</td>", Row(view, "Teaca1"));
            Assert.Contains("<td>Absent</td>", Row(view, "Teaca3"));
        }

        string[] NewStaff(string name)
        {
            for (int i = 1; i <= 3; i++)
                site.Sql("INSERT INTO Employees (FullName, Gender, UserName, Category) VALUES ('" + name + i + "', 'Male', '" + name + i + "', 'Support');");
            // The LIKE pattern ends in "_", which matches exactly one character, so "Stama" finds
            // Stama1 to Stama3. Unlike NewClass, e[0] here is the first employee.
            return site.Sql("SELECT Id FROM Employees WHERE FullName LIKE '" + name + "_' ORDER BY Id;").Split('\n');
        }

        [Fact]
        public void MarkedStaffAttendanceReadsBackTheSameInView()
        {
            var admin = site.Admin();
            string[] e = NewStaff("Stama");
            // e[0] is left out, so Stama1 is Absent, Stama2 Present and Stama3 Late.
            admin.Post("/Admin/MarkEmpAttendence", "Date", Day(40), "Present", e[1], "Late", e[2]);

            Assert.Contains("No Date Selected", admin.Post("/Admin/ViewEmpAttendenceSelectDateClass2", "Date", ""));
            string view = admin.Post("/Admin/ViewEmpAttendenceSelectDateClass2", "Date", Day(40));
            Assert.Contains("<td>Absent</td>", Row(view, "Stama1"));
            Assert.Contains("<td>Present</td>", Row(view, "Stama2"));
            Assert.Contains("<td>Late</td>", Row(view, "Stama3"));
            Assert.Contains(Row(view, "Stama3"), admin.Get("/Admin/ViewEmpAttendence"));
        }

        [Fact]
        public void CorrectedStaffAttendanceReadsBackChanged()
        {
            var admin = site.Admin();
            string[] e = NewStaff("Stcor");
            admin.Post("/Admin/MarkEmpAttendence", "Date", Day(41), "Present", e[0], "Present", e[1], "Present", e[2]);

            Assert.Contains("name=\"Present\" value=\"" + e[1] + "\" checked=\"checked\"", admin.Post("/Admin/EditEmpAttendenceSelectDateClass2", "Date", Day(41)));
            // After the edit date is chosen, the edit page opened by a plain GET shows the same
            // marks again.
            Assert.Contains("name=\"Present\" value=\"" + e[1] + "\" checked=\"checked\"", admin.Get("/Admin/EditEmpAttendence"));
            admin.Post("/Admin/EditEmpAttendence", "Date", Day(41), "Present", e[1], "Late", e[0]);

            string view = admin.Post("/Admin/ViewEmpAttendenceSelectDateClass2", "Date", Day(41));
            Assert.Contains("<td>Late</td>", Row(view, "Stcor1"));
            Assert.Contains("<td>Present</td>", Row(view, "Stcor2"));
            Assert.Contains("<td>Absent</td>", Row(view, "Stcor3"));
        }

        static string Code(AttendenceViewModel row)
        {
            // Present takes precedence over Late, and a row with neither counts as Absent.
            return row.Present ? "P" : row.Late ? "L" : "A";
        }

        [Fact]
        public void PresentLateAndAbsentMatchWholeIdsOneAndTwelve()
        {
            // Starts from a fresh database so that the students added here can be looked up by ids
            // 1 and 12.
            TestDatabase.Fresh();
            var db = new Database1Entities();
            var cls = db.Classes.Add(new Class { ClassName = "A" });
            db.SaveChanges();
            for (int i = 1; i <= 12; i++)
            {
                db.Students.Add(new Student { FirstName = "S" + i, ClassId = cls.Id });
                if (i > 1) db.Employees.Add(new Employee { FullName = "E" + i, Category = "Support" });
            }
            db.SaveChanges();
            DateTime day = DateTime.Today;

            // The ids are sent as text: "12" must mark only student 12 and not student 1, and "-1"
            // matches no student, so nobody is late.
            new StudentAttendenceDB().MarkAttendence("12", "-1", cls.Id, day);
            var rows = new AttendenceViewModel().GetMarkedAttendence(cls.Id, day);
            Assert.Equal("A", Code(rows.Single(r => r.StudentId == 1)));
            Assert.Equal("P", Code(rows.Single(r => r.StudentId == 12)));

            // This time the lists are swapped: "1" must not reach student 12, which is listed as
            // late.
            new StudentAttendenceDB().EditAttendence("1", "12", cls.Id, day);
            rows = new AttendenceViewModel().GetMarkedAttendence(cls.Id, day);
            Assert.Equal("P", Code(rows.Single(r => r.StudentId == 1)));
            Assert.Equal("L", Code(rows.Single(r => r.StudentId == 12)));

            // The staff version gets the same check, with present "1" and late "12".
            new EmployeeAttendenceDB().MarkAttendence("1", "12", day);
            var staff = new AttendenceViewModel().GetEmpMarkedAttendence(day);
            Assert.Equal("P", Code(staff.Single(r => r.EmployeeId == 1)));
            Assert.Equal("L", Code(staff.Single(r => r.EmployeeId == 12)));
        }
    }
}
