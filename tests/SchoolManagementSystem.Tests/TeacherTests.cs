/*
 * Tests the teacher pages as seen by a signed-in Academic employee. NewTeacher inserts the
 * employee directly with SQL and signs in a fresh Client. Classes and their students come from
 * AttendanceTests.NewClass, whose first element these tests use as the class id.
 */
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class TeacherTests
    {
        readonly Site site;

        public TeacherTests(Site site)
        {
            this.site = site;
        }

        /// <summary>A signed-in Academic employee; returns the client and puts the teacher's id in id.</summary>
        Client NewTeacher(string user, out string id)
        {
            // Runs the insert and last_insert_rowid() in one call, so the id returned is the new
            // employee's. Each test passes its own fixed user name to keep sign-ins apart.
            id = site.Sql("INSERT INTO Employees (FullName, Gender, UserName, Password, Category) VALUES ('" + user + "', 'Female', '" + user + "', 'pw', 'Academic'); SELECT last_insert_rowid();");
            var teacher = new Client(site);
            // The client must sign in before any /Teacher page is requested, because later calls
            // reuse it.
            teacher.Post("/Home/SignIn", "UserName", user, "Password", "pw");
            return teacher;
        }

        [Fact]
        public void ResponsibilitiesListTheTeachersSubjectAndClassPairs()
        {
            string teacherId;
            var teacher = NewTeacher("resp.teacher", out teacherId);
            string a = AttendanceTests.NewClass(site, "Respa")[0], b = AttendanceTests.NewClass(site, "Respb")[0];
            string math = site.Sql("INSERT INTO Subjects (Name) VALUES ('RespMaths'); SELECT last_insert_rowid();");
            string art = site.Sql("INSERT INTO Subjects (Name) VALUES ('RespArt'); SELECT last_insert_rowid();");
            // Link rows in the other order than the classes, so a link row's id cannot stand for both classes.
            site.Sql("INSERT INTO ClassSubjectTeachers (ClassId, TeacherId, SubjectId) VALUES (" + b + ", " + teacherId + ", " + art + "), (" + a + ", " + teacherId + ", " + math + ");");

            // The page shows responsibilities for the teacher id in the URL, and the signed-in
            // user is that same teacher.
            string page = teacher.Get("/Teacher/TeachersResponsibilities/" + teacherId);

            // Each row pairs a subject with the label "G <name>(<name>)" of its class and links to
            // that class's own id. This is checked for both classes, so the subject-to-class
            // pairing is tested in both directions.
            Assert.Contains("<td>RespMaths</td><td>G Respa(Respa)</td><td><a href=\"/Teacher/ViewStudentsInClass/" + a + "\">", page);
            Assert.Contains("<td>RespArt</td><td>G Respb(Respb)</td><td><a href=\"/Teacher/ViewStudentsInClass/" + b + "\">", page);
        }

        [Fact]
        public void ClassPageListsThatClassesStudentsAndNoOther()
        {
            string teacherId;
            var teacher = NewTeacher("class.teacher", out teacherId);
            string a = AttendanceTests.NewClass(site, "Kida")[0];
            // Creates a second class only so that its students, named with the "Kidb" prefix, can
            // be shown to be missing from the first class's page.
            AttendanceTests.NewClass(site, "Kidb");

            string page = teacher.Get("/Teacher/ViewStudentsInClass/" + a);

            Assert.Contains("Kida1 X", page);
            Assert.Contains("Kida3 X", page);
            Assert.DoesNotContain("Kidb", page);
        }
    }
}
