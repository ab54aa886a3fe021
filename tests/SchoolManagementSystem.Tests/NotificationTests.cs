/*
 * Posts the admin Notifications form with different recipient choices and checks what the site
 * sent through the fixture's outputs: mail files under App_Data/Mail and lines of the SMS record.
 * Messages carry {{...}} placeholders that must be filled for each recipient from the chosen
 * student's and parent's fields. Each test filters what was sent by its message text, because
 * mails and SMS from earlier tests on the shared site are still there.
 */
using System.Linq;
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
            // sqlite3 prints one id per line, so splitting on newlines gives both ids in insert
            // order.
            string[] ids = site.Sql("SELECT Id FROM Students WHERE FourthName = 'Notify' ORDER BY Id;").Split('\n');

            // The email, sms and student flags are sent as 1, and students is repeated once for
            // each chosen id.
            site.Admin().Post("/Admin/Notifications", "message", "Trip: {{student.fullname}}, child of {{parent.Name}}. Fees & books.", "email", "1", "sms", "1",
                "student", "1", "students", ids[0], "students", ids[1]);

            var mails = site.Mails().Where(m => m.Contains("Trip: ")).ToArray();
            Assert.Equal(2, mails.Length);
            Assert.Contains(mails, m => m.Contains("To: ziad@example.com") && m.Contains("Trip: Ziad Notify, child of Karim Notify."));
            Assert.Contains(mails, m => m.Contains("To: yara@example.com") && m.Contains("Trip: Yara Notify, child of Fadi Notify."));
            // Every mail carries an inline part with this content id; the text is lowered so the
            // header name's case does not matter.
            Assert.All(mails, m => Assert.Contains("content-id: <my_image>", m.ToLowerInvariant()));
            var sms = site.Sms().Where(l => l.Contains("Trip: ")).ToArray();
            Assert.Equal(2, sms.Length);
            // The SMS line ends with the message's whole text, ampersand included, while the mail
            // checks stop at the first sentence.
            Assert.Contains(sms, l => l.Contains("to 0577000001 ") && l.EndsWith("Trip: Ziad Notify, child of Karim Notify. Fees & books."));
            Assert.Contains(sms, l => l.Contains("to 0577000002 ") && l.EndsWith("Trip: Yara Notify, child of Fadi Notify. Fees & books."));
        }

        [Fact]
        public void ParentPlaceholdersAreFilledFromTheChosenStudent()
        {
            // Only father and mother fields are set. The asserts show parent.Name, parent.mobile
            // and parent.login_info filled from FatherName, FatherMobile and the student's
            // UserName.
            string id = site.Insert("INSERT INTO Students (FirstName, FourthName, UserName, FatherName, FatherEmail, FatherMobile, MotherName) VALUES ('Maya', 'Odeh', 'maya.odeh', 'Samir Odeh', 'samir@example.com', '0588000001', 'Rana');");

            site.Admin().Post("/Admin/Notifications", "message", "Dear {{parent.Name}} ({{parent.mobile}}), {{student.fullname}} and {{parent.mother.name}}: sign in as {{parent.login_info}}.",
                "email", "1", "parent", "1", "parents", id);

            // Single also proves the father got exactly one mail.
            string mail = site.Mails().Single(m => m.Contains("Samir Odeh"));
            Assert.Contains("To: samir@example.com", mail);
            Assert.Contains("Dear Samir Odeh (0588000001), Maya Odeh and Rana: sign in as maya.odeh.", mail);
        }

        [Fact]
        public void SmsOnlyReachesStaffStudentsAndParentsWithoutEmail()
        {
            // Neither row has an email address, so only SMS can reach these people.
            string emp = site.Insert("INSERT INTO Employees (FullName, Gender, UserName, Category, MobileNumber) VALUES ('Sami Textonly', 'Male', 'sami.textonly', 'Support', '0599100001');");
            string std = site.Insert("INSERT INTO Students (FirstName, FourthName, Grade, MobileNumber, FatherName, FatherMobile) VALUES ('Lina', 'Textonly', 'G Textonly', '0599100002', 'Omar Textonly', '0599100003');");
            var admin = site.Admin();

            // Three ways of picking recipients follow: individual ids, everyone of each kind, and
            // a whole grade by name. The same student id selects both the student and their
            // parent.
            admin.Post("/Admin/Notifications", "message", "Picked ones", "sms", "1", "staff", "1", "emp", emp, "student", "1", "students", std, "parent", "1", "parents", std);
            admin.Post("/Admin/Notifications", "message", "Everyone", "sms", "1", "all_employees", "1", "all_students", "1", "all_parents", "1");
            admin.Post("/Admin/Notifications", "message", "Whole grade", "sms", "1", "grade", "1", "grades", "G Textonly");

            // The employee's, the student's and the father's numbers must each get both the picked
            // message and the everyone message.
            foreach (string number in new[] { "0599100001", "0599100002", "0599100003" })
                foreach (string text in new[] { "Picked ones", "Everyone" })
                    Assert.Contains(site.Sms(), l => l.Contains("to " + number + " ") && l.EndsWith(text));
            // Choosing the grade reaches the student's own number.
            Assert.Contains(site.Sms(), l => l.Contains("to 0599100002 ") && l.EndsWith("Whole grade"));
        }
    }
}
