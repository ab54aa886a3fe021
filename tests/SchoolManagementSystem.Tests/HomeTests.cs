/*
 * Signs users in through the Home sign-in form and checks where each one lands, using a separate
 * Client per user on the Site fixture. It also checks the error shown for a wrong password.
 * Finally, it checks that teacher pages send back to sign-in a student, a logged-out teacher, and
 * a teacher whose session was dropped while the cookie remained.
 */
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class HomeTests
    {
        readonly Site site;

        public HomeTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AdminSignsInToTheAdminHome()
        {
            var admin = site.Admin();

            Assert.Equal("/Admin/Index", admin.Url);
        }

        [Fact]
        public void WrongPasswordShowsSignInWithItsError()
        {
            var client = new Client(site);

            string page = client.Post("/Home/SignIn", "UserName", "admin", "Password", "wrong");

            Assert.Equal("/Home/SignIn", client.Url);
            Assert.Contains("Wrong user name or password", page);
        }

        [Fact]
        public void TeacherAndStudentLandOnTheirHomesAndLogoutLocksTheTeacherPages()
        {
            // Both inserts run in one Sql call. The employee is enabled (Status 1) so its sign-in
            // can succeed.
            site.Sql("INSERT INTO Employees (FullName, Gender, UserName, Password, Status, Category) VALUES ('Home Teacher', 'Female', 'home.teacher', 't1', 1, 'Academic');" +
                     "INSERT INTO Students (FirstName, FourthName, UserName, Password) VALUES ('Home', 'Pupil', 'Academic', 's1');");
            var teacher = new Client(site);
            teacher.Post("/Home/SignIn", "UserName", "home.teacher", "Password", "t1");
            Assert.Equal("/Teacher/Index", teacher.Url);

            var student = new Client(site);
            student.Post("/Home/SignIn", "UserName", "Academic", "Password", "s1");
            // The student's own home is reached, but the teacher page below must refuse the
            // student.
            Assert.Equal("/Student/Index", student.Url);
            student.Get("/Teacher/Index");
            // StartsWith allows a query string after the sign-in path.
            Assert.StartsWith("/Home/SignIn", student.Url);

            // Logging out must end access even though the same Client keeps its cookies.
            teacher.Get("/Home/Logout");
            teacher.Get("/Teacher/Index");
            Assert.StartsWith("/Home/SignIn", teacher.Url);

            // A session lost while the sign-in cookie lives on leads back to the sign-in page.
            teacher.Post("/Home/SignIn", "UserName", "home.teacher", "Password", "t1");
            teacher.ForgetSession();
            teacher.Get("/Teacher/Index");
            Assert.StartsWith("/Home/SignIn", teacher.Url);
        }
    }
}
