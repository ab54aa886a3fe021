using System;
using System.IO;
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class NotificationTests
    {
        readonly Site site;

        public NotificationTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void NotificationToTwoStudentsLeavesTwoFilledMailsAndTwoSms()
        {
            site.Sql("INSERT INTO Students (FirstName, FourthName, Email, MobileNumber, FatherName) VALUES ('Ziad', 'Notify', 'ziad@example.com', '0577000001', 'Karim Notify'), ('Yara', 'Notify', 'yara@example.com', '0577000002', 'Fadi Notify');");
            string[] ids = site.Sql("SELECT Id FROM Students WHERE FourthName = 'Notify' ORDER BY Id;").Split('\n');

            site.Admin().Post("/Admin/Notifications", "message", "Trip: {{student.fullname}}, child of {{parent.Name}}. Fees & books.", "email", "1", "sms", "1",
                "student", "1", "students", ids[0], "students", ids[1]);

            var mails = site.Mails().Where(m => m.Contains("Trip: ")).ToArray();
            Assert.Equal(2, mails.Length);
            Assert.Contains(mails, m => m.Contains("To: ziad@example.com") && m.Contains("Trip: Ziad Notify, child of Karim Notify."));
            Assert.Contains(mails, m => m.Contains("To: yara@example.com") && m.Contains("Trip: Yara Notify, child of Fadi Notify."));
            Assert.All(mails, m => Assert.Contains("content-id: <my_image>", m.ToLowerInvariant()));
            var sms = site.Sms().Where(l => l.Contains("Trip: ")).ToArray();
            Assert.Equal(2, sms.Length);
            Assert.Contains(sms, l => l.Contains("to 0577000001 ") && l.EndsWith("Trip: Ziad Notify, child of Karim Notify. Fees & books."));
            Assert.Contains(sms, l => l.Contains("to 0577000002 ") && l.EndsWith("Trip: Yara Notify, child of Fadi Notify. Fees & books."));
        }

        [Fact]
        public void ParentPlaceholdersAreFilledFromTheChosenStudent()
        {
            TestDatabase.Fresh();
            string content = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content");
            Directory.CreateDirectory(content);
            File.Copy(Path.Combine(TestDatabase.Root, "src/Content/Al_Torroto.png"), Path.Combine(content, "Al_Torroto.png"), true);
            string father = "Father " + Path.GetRandomFileName().Replace(".", "");
            var student = new Student { FirstName = "Maya", FourthName = "Odeh", FatherName = father, FatherEmail = "father@example.com", FatherMobile = "0588000001", MotherName = "Rana" };
            var students = new StudentDB();
            students.AddStudent(student);

            students.SendParentById("Dear {{parent.Name}} ({{parent.mobile}}), {{student.fullname}} and {{parent.mother.name}}: sign in as {{parent.login_info}}.", new[] { student.Id.ToString() }, 0);

            string mail = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mail")).Select(File.ReadAllText).Single(m => m.Contains(father));
            Assert.Contains("To: father@example.com", mail);
            Assert.Contains("Dear " + father + " (0588000001), Maya Odeh and Rana: sign in as " + student.UserName + ".", mail);
        }
    }
}
