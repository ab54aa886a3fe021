/*
 * Checks fee heads, per-student fee rows, payments, invoices and defaulters. Some tests post to
 * the admin pages through the Site fixture; others call the model DB classes directly after
 * TestDatabase.Fresh. The web tests share one database, so each test tags its grade and user names
 * with the random suffix u. The model tests start from a fresh database, which lets them expect
 * single rows.
 */
using System;
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class FeeTests
    {
        readonly Site site;
        /// <summary>
        /// Takes the first six hex characters of a GUID formatted without hyphens. xUnit builds a
        /// new instance for each test, so each test gets its own suffix.
        /// </summary>
        readonly string u = Guid.NewGuid().ToString("N").Substring(0, 6);

        public FeeTests(Site site)
        {
            this.site = site;
        }


        /// <summary>
        /// Creates a grade and one student in it through SQL, then posts a single Tuition head with
        /// the given amount. It returns the grade id, the student id and the id of the student's
        /// fee row. That last lookup works because adding the head creates a fee row for the
        /// student already in the grade.
        /// </summary>
        string[] GradeStudentAndFee(Client admin, string amount)
        {
            string grade = site.Insert($"INSERT INTO Grades(Name) VALUES('G{u}');");
            string student = site.Insert($"INSERT INTO Students(FirstName, Grade, GradeId, UserName) VALUES('Ali', 'G{u}', {grade}, 'ali{u}');");
            admin.Post("/Admin/AddFeeBreakDownsInGrade", "gradeFeeList[0].GradeId", grade, "gradeFeeList[0].Title", "Tuition", "gradeFeeList[0].Amount", amount);
            return new[] { grade, student, site.Sql($"SELECT Id FROM StudentGradeFees WHERE StudentId = {student};") };
        }

        [Fact]
        public void FeeHeadsAddedShowInTheGradesList()
        {
            var admin = site.Admin();
            string grade = GradeStudentAndFee(admin, "1000")[0];
            // The indexed gradeFeeList[0] and gradeFeeList[1] names let MVC model binding collect
            // both heads into one list.
            string page = admin.Post("/Admin/AddFeeBreakDownsInGrade", "gradeFeeList[0].GradeId", grade, "gradeFeeList[0].Title", "Library", "gradeFeeList[0].Amount", "200",
                "gradeFeeList[1].GradeId", grade, "gradeFeeList[1].Title", "Sports", "gradeFeeList[1].Amount", "300");
            Assert.Equal("/Admin/AddFeeBreakDownsInGrade", admin.Url);
            // An empty error paragraph means the post succeeded.
            Assert.Contains("<p class=\"error\"></p>", page);

            string list = admin.Get($"/Admin/ListAllFeeBreakDownInGrade2/{grade}");
            Assert.Contains("<tr><td>Tuition</td><td>1000</td></tr>", list);
            Assert.Contains("<tr><td>Sports</td><td>300</td></tr>", list);
            // Expects 3 fee rows: Tuition from the helper plus Library and Sports, all for the
            // grade's only student.
            Assert.Equal("3", site.Sql($"SELECT COUNT(*) FROM StudentGradeFees f JOIN Students s ON s.Id = f.StudentId WHERE s.Grade = 'G{u}';"));
        }

        [Fact]
        public void APaymentLowersTheRemainingAmountAndMakesAnInvoice()
        {
            var admin = site.Admin();
            string[] ids = GradeStudentAndFee(admin, "1000");
            string page = admin.Post("/Admin/SearchStudent", "UserName", $"ali{u}");
            Assert.Contains("<td></td><td></td><td>1000</td>", page);

            string p = "GradeStudentCompleteList[0].StudentGradeFee.";
            // Pays 400 toward the 1000 head. The p prefix binds the fields to the first entry of
            // GradeStudentCompleteList.
            page = admin.Post("/Admin/SubmitStudentComplete", p + "Id", ids[2], p + "StudentId", ids[1], p + "Paid", "400", p + "Mode", "Cash", "DueDate", "2030-01-31");
            Assert.Equal("/Admin/SubmitStudentFee", admin.Url);
            Assert.Contains("<p class=\"message\">Fee Submitted</p>", page);
            // The remaining amount is now 1000 - 400 = 600.
            Assert.Contains("<td></td><td>400</td><td>600</td><td>2030-01-31</td>", admin.Post("/Admin/SearchStudent", "Id", ids[1]));
            // The invoice stores the student's user name as StudentName, and SQLite reads Paid
            // back as the real value 400.0.
            Assert.Equal($"ali{u}|400.0", site.Sql($"SELECT StudentName, Paid FROM StudentInvoices WHERE StudentId = {ids[1]};"));
            Assert.Contains($"<td>ali{u}</td><td>G{u}</td><td></td><td>400</td><td>600</td>", admin.Get("/Admin/ShowAllStudentsFee"));

            // An unknown user name must return the error text instead of a fee table.
            page = admin.Post("/Admin/SearchStudent", "UserName", $"nobody{u}");
            Assert.Contains("<p class=\"error\">Unable to find Student Specified</p>", page);
        }

        [Fact]
        public void AStudentWhoHasPaidNothingIsADefaulter()
        {
            var admin = site.Admin();
            string[] ids = GradeStudentAndFee(admin, "700");
            // Adds a second student in the same grade and gives her a copy of the same fee head
            // that is fully paid: remaining 0, paid 700.
            string paid = site.Insert($"INSERT INTO Students(FirstName, Grade, GradeId, UserName) VALUES('Sara', 'G{u}', {ids[0]}, 'sara{u}');");
            site.Sql($"INSERT INTO StudentGradeFees(StudentId, GradeFeeId, RemainingAmount, Paid) SELECT {paid}, GradeFeeId, 0, 700 FROM StudentGradeFees WHERE Id = {ids[2]};");

            string list = admin.Get("/Admin/ShowAllDefaulters");
            // The student who has paid nothing is listed; the one who paid the whole 700 must not
            // be.
            Assert.Contains($"<td>{ids[1]}</td><td>ali{u}</td><td>G{u}</td><td></td><td>0</td><td>700</td>", list);
            Assert.DoesNotContain($"sara{u}", list);
        }

        [Fact]
        public void TheDiscountIsTakenOnceOverTwoPayments()
        {
            // Starts from an empty database so the Single calls below see only this test's rows.
            TestDatabase.Fresh();
            var grade = new GradeDB().AddNewGrade(new Grade { Name = "Grade 3" });
            var db = new Database1Entities();
            db.Students.Add(new Student { UserName = "ali", Grade = "Grade 3" });
            db.SaveChanges();
            var fees = new GradeFeeDB().AddNewGradeFeeByList(new[] { new GradeFee { GradeId = grade.Id, Title = "Tuition", Amount = 1000 } });
            // Creates the fee rows for the grade's students, and Single then needs exactly one of
            // them.
            new StudentGradeFeeDB().AddEntryForEveryStudentInGrade(fees);
            StudentGradeFee fee = db.StudentGradeFees.Single();
            fee.Discount = 100;
            db.SaveChanges();

            // Only Id and this payment's Paid amount are passed. Trace: 1000 - 100 discount - 400
            // = 500 remaining.
            new StudentGradeFeeDB().UpdateStudentGradeFee(new StudentGradeFee { Id = fee.Id, Paid = 400 }, DateTime.Today);
            // Reads through a new context so the value comes from the database and not from an
            // entity already tracked.
            Assert.Equal(500, new Database1Entities().StudentGradeFees.Single().RemainingAmount);
            new StudentGradeFeeDB().UpdateStudentGradeFee(new StudentGradeFee { Id = fee.Id, Paid = 500 }, DateTime.Today);
            fee = new Database1Entities().StudentGradeFees.Single();
            // The second payment of 500 must bring the remaining amount to 0 rather than 500 - 100
            // - 500 = -100, so the discount is not taken again. Paid adds up: 400 + 500 = 900.
            Assert.Equal(0, fee.RemainingAmount);
            Assert.Equal(900, fee.Paid);
        }

        [Fact]
        public void OwnFeePaymentsLowerTheRemainingAndTotalsAddBothKinds()
        {
            TestDatabase.Fresh();
            var db = new Database1Entities();
            var student = new Student { UserName = "sara" };
            // The same Student object is used for both fees, so one student row is saved and both
            // fees link to it.
            var own = new StudentSpecificFee { Student = student, Type = "Transport", Amount = 200, RemainingAmount = 200 };
            db.StudentGradeFees.Add(new StudentGradeFee { Student = student, RemainingAmount = 300 });
            db.StudentSpecificFees.Add(own);
            db.SaveChanges();

            // Two payments on the specific fee: 200 - 50 - 150 leaves 0 of it remaining.
            new StudentSpecificFeeDB().UpdateStudentSpecificFee(new StudentSpecificFee { Id = own.Id, Paid = 50 }, DateTime.Today);
            new StudentSpecificFeeDB().UpdateStudentSpecificFee(new StudentSpecificFee { Id = own.Id, Paid = 150 }, DateTime.Today);

            StudentInvoiceViewModel row = new StudentInvoiceViewModel().GetAllStudentsInvoice().Single();
            // The invoice row adds both kinds of fee. Remaining is 300 (grade fee) + 0 = 300, and
            // Paid is 0 + 50 + 150 = 200.
            Assert.Equal(300, row.RemainingAmount);
            Assert.Equal(200, row.Paid);
        }
    }
}
