/*
 * Exercises the leave workflow end to end on the running site from the shared Site fixture. Rows
 * are seeded straight into its SQLite database with Site.Sql, an admin or teacher Client posts the
 * forms, and the pages read back show where each leave now sits. Three tests follow a leave from
 * request to approval or rejection: one for a student, one for a staff employee, and one for a
 * teacher who files it himself. The last test calls the model classes directly after
 * TestDatabase.Fresh to check which leaves count for today. Each test uses its own reasons and
 * names, so a lookup by Reason finds its own row.
 */
using System;
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    /// <summary>
    /// Joins the Site collection, so every test here shares one started server and its database
    /// with the other collections' tests, and rows left by one test stay visible to the next.
    /// </summary>
    [Collection("Site")]
    public class LeaveTests
    {
        readonly Site site;
        /// <summary>
        /// Sent both as the posted start and end dates and as the text expected back in the
        /// teacher's table, so this yyyy-MM-dd form must match what that page prints.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        public LeaveTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void StudentLeaveGrantedIsARequestAndApprovalMovesItToAccepted()
        {
            // Sql returns what sqlite3 prints, so the new class id comes back as text and is
            // spliced into the next INSERT.
            string classId = site.Sql("INSERT INTO Classes (ClassName) VALUES ('Leave 7A'); SELECT last_insert_rowid();");
            site.Sql("INSERT INTO Students (FirstName, SecondName, ThirdName, FourthName, UserName, Password, ClassId) VALUES ('Rami', 'Nabil', 'Fadi', 'Haddad', 'rami.leave', 's', " + classId + ");");
            var admin = site.Admin();
            // A match by user name redirects to the grant page, and Client records the final path
            // in Url.
            string page = admin.Post("/Admin/SearchStudentForLeave", "UserName", "rami.leave");
            Assert.StartsWith("/Admin/ShowStudentToGrantLeave", admin.Url);

            // The grant posts both the student id and the class id, with Discription sent empty.
            page = admin.Post("/Admin/GrantStudentLeave", "StudentId", site.Sql("SELECT Id FROM Students WHERE UserName = 'rami.leave';"), "ClassId", classId,
                "LeaveStart", Today, "LeaveEnd", Today, "Reason", "Rami fever", "Discription", "");
            Assert.Contains("Leave Uploaded for approval", page);
            // A granted student leave is listed as a pending request until it is approved.
            Assert.Contains("<td>Rami Nabil Fadi Haddad</td><td>Rami fever</td>", admin.Get("/Admin/ShowAllStudentsLeaveRequests"));

            string leaveId = site.Sql("SELECT Id FROM StudentLeaves WHERE Reason = 'Rami fever';");
            page = admin.Post("/Admin/ApproveStudentLeaveRequest", "LeaveId", leaveId, "StatusDiscriptioin", "Get well Rami");
            // The page returned after approving no longer shows the reason, so the leave has left
            // the pending list.
            Assert.DoesNotContain("Rami fever", page);
            Assert.Contains("Get well Rami", admin.Get("/Admin/ShowAllStudentAcceptedLeaveRequests"));
            // Checks that the approved leave did not also land in the rejected list.
            Assert.DoesNotContain("Rami fever", admin.Get("/Admin/ShowAllStudentRejectedLeaveRequests"));
        }

        [Fact]
        public void EmployeeLeaveGrantedIsARequestAndRejectionMovesItToRejected()
        {
            site.Sql("INSERT INTO Employees (FullName, UserName, Password, Category) VALUES ('Salma Leave Clerk', 'salma.leave', 'e', 'Admin Staff');");
            var admin = site.Admin();
            // An unknown name gives the not-found message on the search page instead of the
            // redirect below.
            Assert.Contains("No Employee Found", admin.Post("/Admin/SearchEmployeeForLeave", "FullName", "Nobody Such"));
            admin.Post("/Admin/SearchEmployeeForLeave", "FullName", "Salma Leave Clerk");
            Assert.StartsWith("/Admin/ShowEmployeeToGrantLeave", admin.Url);

            admin.Post("/Admin/GrantEmployeeLeave", "EmployeeId", site.Sql("SELECT Id FROM Employees WHERE UserName = 'salma.leave';"),
                "LeaveStart", Today, "LeaveEnd", Today, "Reason", "Salma wedding", "Discription", "");
            Assert.Contains("<td>Salma Leave Clerk</td><td>Salma wedding</td>", admin.Get("/Admin/ShowAllEmployeesLeaveRequests"));

            string leaveId = site.Sql("SELECT Id FROM EmployeeLeaves WHERE Reason = 'Salma wedding';");
            // Employee leaves go through RejectLeaveRequest and ApproveLeaveRequest, while student
            // leaves have their own Student-named actions.
            admin.Post("/Admin/RejectLeaveRequest", "LeaveId", leaveId, "StatusDiscriptioin", "Short of staff");
            Assert.Contains("Short of staff", admin.Get("/Admin/ShowAllRejectedLeaveRequests"));
            // A rejected request must be gone from both the pending list and the accepted list.
            Assert.DoesNotContain("Salma wedding", admin.Get("/Admin/ShowAllEmployeesLeaveRequests"));
            Assert.DoesNotContain("Salma wedding", admin.Get("/Admin/ShowAllAccecptedLeaveRequests"));
        }

        [Fact]
        public void TeacherRequestReachesTheAdminAndTheTeacherSeesItsDecision()
        {
            // Seeded with Category 'Academic'; the teacher then signs in with these credentials
            // through the ordinary sign-in form.
            site.Sql("INSERT INTO Employees (FullName, Gender, UserName, Password, Category) VALUES ('Omar Leave Teacher', 'Male', 'omar.leave', 't', 'Academic');");
            var teacher = new Client(site);
            teacher.Post("/Home/SignIn", "UserName", "omar.leave", "Password", "t");
            teacher.Post("/Teacher/RequestForLeave", "LeaveStart", Today, "LeaveEnd", Today, "Reason", "Omar conference", "Discription", "");
            // After the post, the final URL is the request page itself.
            Assert.Equal("/Teacher/RequestForLeave", teacher.Url);
            // The cells are reason, empty description, start, end and status, and a new request
            // reads Pending.
            Assert.Contains("<td>Omar conference</td><td></td><td>" + Today + "</td><td>" + Today + "</td><td>Pending</td>", teacher.Get("/Teacher/ShowAllLeaveRequests"));

            var admin = site.Admin();
            Assert.Contains("<td>Omar Leave Teacher</td><td>Omar conference</td>", admin.Get("/Admin/ShowAllEmployeesLeaveRequests"));
            // The teacher's client keeps its cookies, so after the admin approves, the same
            // teacher session sees the status and the admin's note.
            admin.Post("/Admin/ApproveLeaveRequest", "LeaveId", site.Sql("SELECT Id FROM EmployeeLeaves WHERE Reason = 'Omar conference';"), "StatusDiscriptioin", "Enjoy it");
            Assert.Contains("<td>Accepted</td><td>Enjoy it</td>", teacher.Get("/Teacher/ShowAllLeaveRequests"));
        }

        [Fact]
        public void OnlyLeavesCoveringTodayAreListedAndOnlyApprovedOnesCount()
        {
            // Starts from TestDatabase.Fresh, so the four leaves below are the ones the checks
            // count.
            TestDatabase.Fresh();
            DateTime today = DateTime.Today;
            var leaves = new EmployeeLeavesDB();
            // Day offsets from today: [-3,-1] ended yesterday, [0,0] is today only, [-2,2] spans
            // today and [1,4] starts tomorrow. Each Reason is its range text, for example -2..2.
            foreach (var range in new[] { new[] { -3, -1 }, new[] { 0, 0 }, new[] { -2, 2 }, new[] { 1, 4 } })
                leaves.GrantEmployeeLeave(new EmployeeLeave { EmployeeId = 1, LeaveStart = today.AddDays(range[0]), LeaveEnd = today.AddDays(range[1]), Reason = range[0] + ".." + range[1] });

            // Only the two pending leaves whose range covers today are listed. The ordinal sort
            // fixes their order, so the query's own order does not matter.
            Assert.Equal(new[] { "-2..2", "0..0" }, new EmployeesLeavesViewModelDB().GetAllEmployeesLeaves().Select(l => l.LeaveReason).OrderBy(r => r, StringComparer.Ordinal));
            // GetEmployeeLeave ignores requests not yet approved, so nothing counts for today
            // before approval.
            Assert.Null(leaves.GetEmployeeLeave(1, today));

            int spanning = new EmployeesLeavesViewModelDB().GetAllEmployeesLeaves().Single(l => l.LeaveReason == "-2..2").LeaveId;
            Assert.True(new EmployeeLeavesDB().ApproveRequest(spanning, "ok"));
            // Fresh instances find the approved spanning leave for today, which shows the approval
            // was saved.
            Assert.Equal("-2..2", new EmployeeLeavesDB().GetEmployeeLeave(1, today).Reason);
            // Three days on is past its end of today+2, so nothing is found.
            Assert.Null(new EmployeeLeavesDB().GetEmployeeLeave(1, today.AddDays(3)));
            // Approval takes the spanning leave off the pending list, leaving only the one-day
            // leave.
            Assert.Equal(new[] { "0..0" }, new EmployeesLeavesViewModelDB().GetAllEmployeesLeaves().Select(l => l.LeaveReason));
        }
    }
}
