/*
 * Drives the admin employee pages over HTTP through the shared Site fixture and checks each result
 * twice: in the returned HTML and directly in the database through SQL. Employee builds the form
 * as a flat list of alternating field names and values, which Post sends and which tests patch by
 * position. Each test creates its own employees and finds their rows again by full name, because
 * the database is shared with the other classes in the "Site" collection.
 */
using Xunit;

namespace SchoolManagementSystem.Tests
{
    /// <summary>
    /// Puts the class in the "Site" collection, so xUnit does not run it in parallel with the other
    /// classes in that collection and passes in the Site that the constructor stores.
    /// </summary>
    [Collection("Site")]
    public class EmployeeTests
    {
        readonly Site site;

        public EmployeeTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Even indexes hold field names and odd indexes hold values, so index 17 is the Email
        /// value and index 19 is the password. Email and IqamaNo are sent empty unless a test
        /// overwrites them.
        /// </summary>
        string[] Employee(string name, string password)
        {
            return new[] { "Gender", "Female", "FullName", name, "DateOfJoining", "2024-09-01", "DateOfBirth", "1985-03-04", "Qulification", "MSc",
                "TotalExperienceYears", "5", "IqamaNo", "", "MobileNumber", "0500000001", "Email", "", "Password", password };
        }

        [Fact]
        public void EmployeeAddedIsListed()
        {
            var admin = site.Admin();
            string[] form = Employee("Rania Haddad", "");
            // Sets the Email value at index 17 so the welcome mail checked below has a recipient.
            form[17] = "rania@example.com";
            Assert.Contains("Employee added.", admin.Post("/Admin/AddEmployee", form));

            string list = admin.Get("/Admin/ListAllEmployees");
            // Category is not in the posted form, so the server supplies the "Academic" shown in
            // this row.
            Assert.Contains("<td>Rania Haddad</td><td>Academic</td><td>0500000001</td>", list);
            // Left empty, the password is a new random one, which the welcome mail carries.
            string password = site.Sql("SELECT Password FROM Employees WHERE FullName = 'Rania Haddad';");
            Assert.NotEqual("123456", password);
            // The mail must carry the same password string that the Employees row stores.
            Assert.Contains(site.Mails(), m => m.Contains("To: rania@example.com") && m.Contains("Password: " + password));
        }

        [Fact]
        public void ChangedPasswordSignsTheUserIn()
        {
            var admin = site.Admin();
            admin.Post("/Admin/AddNewUser", Employee("Basma Nour", "first1"));
            // Sql joins the columns of a row with '|', so the split gives the Id first and the
            // UserName second.
            string[] user = site.Sql("SELECT Id, UserName FROM Employees WHERE FullName = 'Basma Nour';").Split('|');

            Assert.Contains("User password updated", admin.Post("/Admin/EditUserPassword", "Id", user[0], "Password", "second2"));

            var teacher = new Client(site);
            teacher.Post("/Home/SignIn", "UserName", user[1], "Password", "second2");
            // Signing in with the new password must land on the teacher home.
            Assert.Equal("/Teacher/Index", teacher.Url);
            // Changing the password must leave the other stored fields as they were posted.
            Assert.Equal("Female|MSc", site.Sql("SELECT Gender, Qulification FROM Employees WHERE Id = " + user[0] + ";"));
            // Uses a fresh Client so the session from the successful sign-in does not carry over,
            // and the old password must now be refused.
            teacher = new Client(site);
            teacher.Post("/Home/SignIn", "UserName", user[1], "Password", "first1");
            Assert.Equal("/Home/SignIn", teacher.Url);
        }

        [Fact]
        public void BulkButtonsDisableEnableAndDeleteTheTickedUsers()
        {
            var admin = site.Admin();
            admin.Post("/Admin/AddNewUser", Employee("Hala Bulk", ""));
            admin.Post("/Admin/AddNewUser", Employee("Nadia Bulk", ""));
            // Sql separates rows with '\n'. ORDER BY Id keeps ids in the same order as the status
            // list built by the query below.
            string[] ids = site.Sql("SELECT Id FROM Employees WHERE FullName LIKE '% Bulk' ORDER BY Id;").Split('\n');
            // group_concat over the Id-ordered subquery gives one comma-joined string, for example
            // "0,1". In that string 0 is a disabled user and 1 is an enabled one.
            string status = "SELECT group_concat(Status) FROM (SELECT Status FROM Employees WHERE FullName LIKE '% Bulk' ORDER BY Id);";

            // EmpLists is repeated once for each ticked id, and Values chooses the action. The
            // response is the refreshed user list.
            string list = admin.Post("/Admin/UpdateUsersById", "EmpLists", ids[0], "EmpLists", ids[1], "Values", "Disable");
            Assert.Matches("<td>Hala Bulk</td><td>[^<]*</td><td>Academic</td><td>Disabled</td>", list);
            Assert.Equal("0,0", site.Sql(status));

            admin.Post("/Admin/UpdateUsersById", "EmpLists", ids[1], "Values", "Enable");
            Assert.Equal("0,1", site.Sql(status));

            // After the delete only the second user is left, and it is still enabled, so the
            // status string becomes "1".
            admin.Post("/Admin/UpdateUsersById", "EmpLists", ids[0], "Values", "Delete");
            Assert.Equal("1", site.Sql(status));
        }
    }
}
