/*
 * Tests student admission through the admin form and a CSV upload, working against the shared Site
 * fixture. Each test checks the rendered student list, the SMS log from site.Sms() and the stored
 * rows read back with raw SQL. Unique and Admit build the inputs, and every test starts from the
 * signed-in client that site.Admin() returns.
 */
using System;
using System.Linq;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class StudentTests
    {
        readonly Site site;

        public StudentTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Adds the first six hex digits of a new Guid to the name. Tests in the "Site" collection
        /// share one database, so a fixed name could match rows another test left behind, and the
        /// WHERE FirstName queries would then find more than one student.
        /// </summary>
        static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        string Admit(Client admin, string firstName, params string[] more)
        {
            // Holds the fields every admission needs, as flat name/value pairs. GradeId is left
            // empty while the Grade text is "Grade 7", which is the grade name the list assertions
            // then look for.
            var form = new[] { "GradeId", "", "Grade", "Grade 7", "FirstName", firstName, "FourthName", "Student", "MobileNumber", "0551110000", "DateOfJoining", "2024-09-01" };
            // Appends the caller's extra pairs after the base fields, so each test adds only the
            // parent fields it is checking.
            return admin.Post("/Admin/AddNewStudent", form.Concat(more).ToArray());
        }

        [Fact]
        public void StudentAdmittedIsListed()
        {
            var admin = site.Admin();
            string name = Unique("Omar");
            // Uses parent choice "2" and supplies the father and mother names directly, with no
            // parentId.
            string list = Admit(admin, name, "parent", "2", "FatherName", "Ali", "MotherName", "Sara");
            Assert.Equal("/Admin/ListAllStudents", admin.Url);
            // The three spaces are what the list shows for first name, two empty middle names and
            // the fourth name "Student", joined by single spaces.
            Assert.Contains("<td>" + name + "   Student</td><td>Grade 7</td>", list);
            Assert.Contains(site.Sms(), line => line.Contains("Student " + name + " Student has been admitted"));
            Assert.NotEqual("123456", site.Sql("SELECT Password FROM Students WHERE FirstName = '" + name + "';"));

            string unchosen = Unique("Nour");
            // Sends no parent choice and an empty parentId. The page must refuse the student, and
            // the count of 0 below shows that no partial row was written.
            Assert.Contains("Student not added", Admit(admin, unchosen, "parentId", ""));
            Assert.Equal("0", site.Sql("SELECT count(*) FROM Students WHERE FirstName = '" + unchosen + "';"));
        }

        [Fact]
        public void CsvOfTwoRowsAdmitsBoth()
        {
            var admin = site.Admin();
            string first = Unique("Yusuf"), second = Unique("Layla");
            // Every CSV row is a unique first name followed by this shared tail, which is why the
            // tail starts with a comma. The tail holds the remaining name parts and "Grade 7",
            // which the list assertions look for.
            string rest = ",Ahmad,Salem,Nasser,A,B,C,D,P1,2030-01-01,456,2029-05-05,Grade 7,2014-02-02,2024-09-01,1,Riyadh,Male,Saudi,Arabic,Islam,Street 1,,Riyadh,KSA,0111,0552000001,,35,140,1,none,none,ABC,2023,500,450,Nasser,0553,0114,n@example.com,Ahmad,F1,2031-01-01,0554,ahmad@example.com,Mona,0555,mona@example.com";
            // Each row ends with a newline, including the last one, and the file name is made
            // unique per run.
            string list = admin.Upload("/Admin/AddStudentCSV", "File", Unique("students") + ".csv", first + rest + "\n" + second + rest + "\n");
            Assert.Equal("/Admin/ListAllStudents", admin.Url);
            Assert.Contains("<td>" + first + " Ahmad Salem Nasser</td><td>Grade 7</td>", list);
            Assert.Contains("<td>" + second + " Ahmad Salem Nasser</td><td>Grade 7</td>", list);
        }

        [Fact]
        public void SiblingAdmittedWithParentOneGetsTheFirstStudentsParents()
        {
            var admin = site.Admin();
            string elder = Unique("Omar"), younger = Unique("Huda");
            Admit(admin, elder, "parent", "2", "FatherName", "Ali " + elder, "FatherMobile", "0550000001", "FatherEmail", "ali@example.com",
                "FatherIqamaExpiry", "2027-01-02", "MotherName", "Sara", "MotherMobile", "0550000002", "MotherEmail", "sara@example.com");
            // The elder sibling's id comes back as text, ready to be posted as parentId.
            string elderId = site.Sql("SELECT Id FROM Students WHERE FirstName = '" + elder + "';");

            // Parent choice "1" with the elder's id and blank names should copy the elder's father
            // and mother fields onto the new student. The expected row shows the Iqama expiry
            // stored as a full date-time, "2027-01-02 00:00:00", and the SQL helper joining the
            // columns with "|".
            Admit(admin, younger, "parent", "1", "parentId", elderId, "FatherName", "", "MotherName", "");
            Assert.Equal("Ali " + elder + "|0550000001|ali@example.com|2027-01-02 00:00:00|Sara|0550000002|sara@example.com",
                site.Sql("SELECT FatherName, FatherMobile, FatherEmail, FatherIqamaExpiry, MotherName, MotherMobile, MotherEmail FROM Students WHERE FirstName = '" + younger + "';"));
        }
    }
}
