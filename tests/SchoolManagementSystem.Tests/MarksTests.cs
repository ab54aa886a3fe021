/*
 * Checks marks entry and the result pages through the running site, plus the class totals
 * StudentMarksDB computes on a fresh database. The site tests seed the grade, batch, class,
 * subjects, exam, marks formats and students directly with Site.Insert. Each name gets a short
 * random tag, so rows left by other tests in the shared database cannot match. They then walk the
 * admin pages in the order the steps need: choose the class, choose subject and exam, post the
 * marks grid, and read the JSON results. The publish test also shows that status changes take a
 * form post carrying the page's anti-forgery token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class MarksTests
    {
        readonly Site site;
        /// <summary>
        /// Six hex characters of a new GUID. xUnit builds a new instance for each test, so every
        /// test gets its own tag for the names it seeds.
        /// </summary>
        readonly string u = Guid.NewGuid().ToString("N").Substring(0, 6);

        public MarksTests(Site site)
        {
            this.site = site;
        }


        [Fact]
        public void MarksEnteredComeBackBySubjectAndByClass()
        {
            string grade = site.Insert($"INSERT INTO Grades(Name) VALUES('G{u}');");
            string batch = site.Insert($"INSERT INTO Batches(Name) VALUES('B{u}');");
            string cls = site.Insert($"INSERT INTO Classes(GradeId, ClassName, BatchId) VALUES({grade}, 'A', {batch});");
            string maths = site.Insert($"INSERT INTO Subjects(Name) VALUES('Maths{u}');");
            site.Sql($"INSERT INTO GradeSubjects(SubjectId, GradeId, LecsPerWeek) VALUES({maths}, {grade}, 4);");
            string exam = site.Insert($"INSERT INTO Exams(Name, GradeId, BatchId) VALUES('Mid{u}', {grade}, {batch});");
            // Two marks formats of the exam, Theory out of 60 and Practical out of 40, indexed 0
            // and 1 below.
            string[] formats = { site.Insert($"INSERT INTO MarksFormats(Name, TotalMarks, ExamId) VALUES('Theory', 60, {exam});"), site.Insert($"INSERT INTO MarksFormats(Name, TotalMarks, ExamId) VALUES('Practical', 40, {exam});") };
            string[] students = { site.Insert($"INSERT INTO Students(FirstName, GradeId, ClassId) VALUES('Ali', {grade}, {cls});"), site.Insert($"INSERT INTO Students(FirstName, GradeId, ClassId) VALUES('Sara', {grade}, {cls});") };

            var admin = site.Admin();
            // The class list links each class to the next step with its class and grade ids; the
            // ampersand is HTML-encoded in the page.
            Assert.Contains($"SelectSubjectAndExam?ClassId={cls}&amp;GradeId={grade}", admin.Get("/Admin/MarksSelectClass"));
            // The next request carries only subject and exam, so this visit has to come first for
            // the class to be known.
            admin.Get($"/Admin/SelectSubjectAndExam?ClassId={cls}&GradeId={grade}");
            string form = admin.Get($"/Admin/SelectSubjectAndExam1?Subjects={maths}&Exams={exam}");
            Assert.Equal("/Admin/MarksSelectExam", admin.Url);
            // Two students times two formats gives four grid rows, indexed 0 to 3, so ct[3] is the
            // last.
            Assert.Contains("name=\"ct[3].Marks\"", form);

            string[] marks = { "50", "30", "40", "35" };
            var cells = new List<string>();
            // Row k is student k/2 with format k%2: k=0 is the first student's Theory 50, k=1
            // their Practical 30, k=2 the second student's Theory 40 and k=3 their Practical 35.
            for (int k = 0; k < 4; k++)
                cells.AddRange(new[] { $"ct[{k}].StudentId", students[k / 2], $"ct[{k}].SubjectId", maths, $"ct[{k}].MarkFormatId", formats[k % 2], $"ct[{k}].ClassId", cls, $"ct[{k}].Marks", marks[k] });
            // The flat name, value list becomes the form; after saving, the site redirects back to
            // subject selection.
            admin.Post("/Admin/MarksSelectExam", cells.ToArray());
            Assert.Equal("/Admin/SelectSubjectAndExam", admin.Url);

            string bySubject = admin.Get($"/Admin/GetStudentMarksBySE?ClassId={cls}&SubjectId={maths}&ExamId={exam}");
            // By subject, each student's marks are listed per format, in format order.
            Assert.Contains("\"marks\":[50,30]", bySubject);
            Assert.Contains("\"marks\":[40,35]", bySubject);
            Assert.Contains("\"MarksName\":[\"Theory\",\"Practical\"]", bySubject);
            string byClass = admin.Get($"/Admin/GetStudentMarksClass?ClassId={cls}&ExamId={exam}");
            // By class, each subject's formats are added: 50+30=80 and 40+35=75. Each name keeps
            // three trailing spaces where the other name parts are empty.
            Assert.Contains("\"marks\":[80]},{\"StudentName\":\"Sara   \",\"marks\":[75]}", byClass);
            Assert.Contains($"\"MarksName\":[\"Maths{u}\"]", byClass);
            // Both result pages label the class as the grade name followed by the class name in
            // parentheses.
            Assert.Contains($"<option value=\"{cls}\">G{u} (A)</option>", admin.Get("/Admin/ViewSubjectResult"));
            Assert.Contains($"<option value=\"{cls}\">G{u} (A)</option>", admin.Get("/Admin/ClassResult"));
        }

        [Fact]
        public void ChangeExamStatusFlipsTheStatusShownByPublishResult()
        {
            string grade = site.Insert($"INSERT INTO Grades(Name) VALUES('P{u}');");
            string batch = site.Insert($"INSERT INTO Batches(Name) VALUES('B{u}');");
            // A class of the grade with no batch is left out and ends nothing.
            site.Sql($"INSERT INTO Classes(GradeId, ClassName) VALUES({grade}, 'No batch');");
            string cls = site.Insert($"INSERT INTO Classes(GradeId, ClassName, BatchId) VALUES({grade}, 'A', {batch});");
            string exam = site.Insert($"INSERT INTO Exams(Name, GradeId, BatchId) VALUES('Final', {grade}, {batch});");
            // Publsih starts at 0, which the page shows as Not published.
            string publish = site.Insert($"INSERT INTO ExamPublsihs(ClassId, ExamId, BatchId, Publsih) VALUES({cls}, {exam}, {batch}, 0);");
            // The start of this class's table row: grade (class), batch, then the status cell that
            // the asserts complete.
            string row = $"<td>P{u} (A)</td><td>B{u}</td><td>";

            var admin = site.Admin();
            string page = admin.Get("/Admin/PublishResult");
            Assert.Contains(row + "Not published", page);
            // A plain link changes nothing; the page's own form, with its anti-forgery token, does.
            Assert.ThrowsAny<Exception>(() => admin.Get("/Admin/PublishAllExams"));
            // Taken from the hidden field of the PublishResult page and reused for all three
            // posts, alongside the cookies the client keeps.
            string token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            // Toggles the one ExamPublsihs row by its id, then redirects back to the publish page.
            page = admin.Post($"/Admin/ChangeExamStatus/{publish}", "__RequestVerificationToken", token);
            Assert.Equal("/Admin/PublishResult", admin.Url);
            Assert.Contains(row + "Published", page);
            // Both bulk actions answer with the publish page, so the row's status can be read
            // straight from their responses.
            Assert.Contains(row + "Not published", admin.Post("/Admin/UnpublishAllExams", "__RequestVerificationToken", token));
            Assert.Contains(row + "Published", admin.Post("/Admin/PublishAllExams", "__RequestVerificationToken", token));
        }

        [Fact]
        public void ClassTotalsAddEachSubjectsFormatsAndCountAMissingMarkAsZero()
        {
            // Built with Entity Framework navigation properties on a fresh database; ids are
            // assigned on SaveChanges and read back afterwards.
            TestDatabase.Fresh();
            var db = new Database1Entities();
            var grade = new Grade { Name = "Grade 4" };
            var maths = new Subject { Name = "Maths" };
            var art = new Subject { Name = "Art" };
            db.GradeSubjects.Add(new GradeSubject { Grade = grade, Subject = maths, LecsPerWeek = 1 });
            db.GradeSubjects.Add(new GradeSubject { Grade = grade, Subject = art, LecsPerWeek = 1 });
            // Saved first so grade.Id is set before the classes below take it as a plain foreign
            // key value.
            db.SaveChanges();
            var cls = new Class { GradeId = grade.Id, ClassName = "A" };
            var other = new Class { GradeId = grade.Id, ClassName = "B" };
            var exam = new Exam { Name = "Mid", Grade = grade };
            var written = new MarksFormat { Name = "Written", Exam = exam };
            var oral = new MarksFormat { Name = "Oral", Exam = exam };
            // Ali is never added on his own; he and his class are saved through the marks that
            // reference him.
            var ali = new Student { FirstName = "Ali", Class1 = cls };
            db.Students.Add(new Student { FirstName = "Sara", Class1 = cls });
            db.Students.Add(new Student { FirstName = "Omar", Class1 = other });
            db.StudentMarks.Add(new StudentMark { Student = ali, Subject = maths, MarksFormat = written, Marks = 20 });
            db.StudentMarks.Add(new StudentMark { Student = ali, Subject = maths, MarksFormat = oral, Marks = 35 });
            // Ali has Maths Written 20, Maths Oral 35 and Art Oral 10 only; Sara has no marks, and
            // Omar is in another class, so he is left out.
            db.StudentMarks.Add(new StudentMark { Student = ali, Subject = art, MarksFormat = oral, Marks = 10 });
            db.SaveChanges();

            // GetMarksByClass sums each subject's format marks per student for this class and
            // exam.
            var result = new StudentMarksDB().GetMarksByClass(cls.Id, exam.Id);

            Assert.Equal(new[] { "Maths", "Art" }, result.MarksName);
            Assert.Equal(new[] { "Ali   ", "Sara   " }, result.stdList.Select(s => s.StudentName));
            // Maths is 20+35=55 and Art is 10. A student with no marks gets 0 for each subject
            // rather than being skipped.
            Assert.Equal(new[] { 55, 10 }, result.stdList[0].marks);
            Assert.Equal(new[] { 0, 0 }, result.stdList[1].marks);
            var bySubject = new StudentMarksDB().GetMarks(cls.Id, art.Id, exam.Id);
            // For Art the per-format list is Written then Oral. The missing Written mark shows as
            // 0, so Ali reads 0 10 and Sara 0 0.
            Assert.Equal(new[] { "0 10", "0 0" }, bySubject.Select(s => string.Join(" ", s.marks)));
        }
    }
}
