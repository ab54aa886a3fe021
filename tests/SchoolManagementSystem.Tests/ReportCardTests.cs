/*
 * Covers report-card design and the exam group, marks format and subject models behind it. Two
 * tests drive the admin steps through the running site: create the card, set its marks formats,
 * headings and subject groups, then preview it or edit it. Those steps post no exam id, so each
 * relies on the earlier posts of the same client. The other tests call SubjectDB, ExamDB,
 * ExamGroupSubjectDB and MarksFormatDB directly on a database set up by ExamWithSubjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class ReportCardTests
    {
        readonly Site site;

        public ReportCardTests(Site site)
        {
            this.site = site;
        }

        /// <summary>A grade with the subjects "Algebra u", "Optics u", "Poetry u" and a batch; returns grade id, batch id, subject ids.</summary>
        string[] GradeWithSubjects(string u)
        {
            // One sqlite3 run prints the grade id, the batch id, then the three subject ids
            // ordered by id, one per line, giving a five-item array. The LIKE on the suffix links
            // only this call's subjects to the grade.
            return site.Sql("INSERT INTO Grades(Name, MaxStudents) VALUES('Grade " + u + "', 30); SELECT last_insert_rowid();"
                + "INSERT INTO Batches(Name) VALUES('Batch " + u + "'); SELECT last_insert_rowid();"
                + "INSERT INTO Subjects(Name, Code) VALUES('Algebra " + u + "', 'A'), ('Optics " + u + "', 'O'), ('Poetry " + u + "', 'P');"
                + "INSERT INTO GradeSubjects(SubjectId, GradeId, LecsPerWeek) SELECT Id, (SELECT Id FROM Grades WHERE Name = 'Grade " + u + "'), 3 FROM Subjects WHERE Name LIKE '% " + u + "';"
                + "SELECT Id FROM Subjects WHERE Name LIKE '% " + u + "' ORDER BY Id;").Split('\n');
        }

        [Fact]
        public void DesignedCardShowsItsGroupsFormatsAndHeadings()
        {
            // The random suffix keeps these names apart from other tests' rows in the shared
            // database.
            string u = Guid.NewGuid().ToString("N").Substring(0, 6);
            string[] ids = GradeWithSubjects(u);
            var admin = site.Admin();
            // The card is an exam of the grade and batch; creating it leads straight to the format
            // step.
            string format = admin.Post("/Admin/CreateNewCard", "Name", "Quarter " + u, "Type", "Quarter", "GradeId", ids[0], "BatchId", ids[1], "StartDate", "2025-01-10", "EndDate", "2025-03-20");
            Assert.Equal("/Admin/FormatCard", admin.Url);
            // The format page offers no second row yet.
            Assert.DoesNotContain("ct[1]", format);
            admin.Post("/Admin/FormatCard", "ct[0].Name", "Quiz", "ct[0].TotalMarks", "20", "ct[0].PassingP", "40", "ct[0].Type", "Termwork",
                "ct[1].Name", "Final", "ct[1].TotalMarks", "80", "ct[1].PassingP", "50", "ct[1].Type", "Exam");
            // GradeStatus 1 shows the grade column with its heading and colour. The exams heading
            // is sent without a status flag and is expected to stay hidden.
            admin.Post("/Admin/EditHeadings", "GradeHeading", "Letter", "GradeColor", "yellow", "GradeStatus", "1", "ExamsHeading", "Hidden column");
            // GroupSubjects picks the subjects, then AddWeightage names the group and weights
            // them; the pair is repeated for each group.
            admin.Post("/Admin/GroupSubjects", "length", "3", "SubjectList", ids[2], "SubjectList", ids[3]);
            // Weights 60 and 40, with isChecked kept for each subject.
            admin.Post("/Admin/AddWeightage", "GroupName", "Sciences", "ct[0].Id", ids[2], "ct[0].Name", "Algebra " + u, "ct[0].Weight", "60", "ct[0].isChecked", "true",
                "ct[1].Id", ids[3], "ct[1].Name", "Optics " + u, "ct[1].Weight", "40", "ct[1].isChecked", "false");
            admin.Post("/Admin/GroupSubjects", "length", "1", "SubjectList", ids[4]);
            string groups = admin.Post("/Admin/AddWeightage", "GroupName", "Languages", "ct[0].Id", ids[4], "ct[0].Name", "Poetry " + u, "ct[0].Weight", "100", "ct[0].isChecked", "true");
            // The group list joins its subject names with '-'.
            Assert.Contains("<td>Sciences</td><td>Algebra " + u + "-Optics " + u + "</td>", groups);
            Assert.Contains("<td>Languages</td><td>Poetry " + u + "</td>", groups);
            // Each subject shows its weight, and its checked flag as 1.
            Assert.Contains("Poetry " + u + ": 100 (1)", groups);

            string preview = admin.Get("/Admin/PreviewResultCard");
            Assert.Contains("<th style=\"background:yellow\">Letter</th>", preview);
            Assert.DoesNotContain("Hidden column", preview);
            Assert.Contains("<td>Optics " + u + "</td>", preview);
            // A preview row gives a format's name, type, total marks and passing percentage.
            Assert.Contains("<tr><td>Final</td><td>Exam</td><td>80</td><td>50</td></tr>", preview);
        }

        [Fact]
        public void EditedExamShowsInTheListOfReportCards()
        {
            string u = Guid.NewGuid().ToString("N").Substring(0, 6);
            string[] ids = GradeWithSubjects(u);
            var admin = site.Admin();
            admin.Post("/Admin/CreateNewCard", "Name", "Term " + u, "Type", "Term", "GradeId", ids[0], "BatchId", ids[1], "StartDate", "2025-01-10", "EndDate", "2025-03-20");
            string id = site.Sql("SELECT Id FROM Exams WHERE Name = 'Term " + u + "';");

            // Posts to the exam's own URL; the site then moves on to editing the card's formats.
            admin.Post("/Admin/EditExam/" + id, "Id", id, "Name", "Final term " + u, "Type", "Term", "GradeId", ids[0], "BatchId", ids[1], "StartDate", "2025-02-01", "EndDate", "2025-04-30");
            Assert.Equal("/Admin/EditFormatCard", admin.Url);
            string list = admin.Get("/Admin/EditReportCard");
            Assert.Contains("<td>Final term " + u + "</td><td>Term</td><td>Grade " + u + "</td>", list);
            // The edited dates are listed in yyyy-MM-dd form.
            Assert.Contains("<td>2025-02-01</td><td>2025-04-30</td>", list);
        }

        /// <summary>
        /// One subject row of a group: id, name, weight and whether it is checked.
        /// </summary>
        static SubjectCheckViewModel Pick(int id, string name, double weight, bool isChecked)
        {
            return new SubjectCheckViewModel { Id = id, Name = name, Weight = weight, isChecked = isChecked };
        }

        /// <summary>
        /// Adds Maths, Physics and English to a fresh database and hands their ids back in the
        /// order GetAllSubject returns them. Returns the id AddExam gives the new exam.
        /// </summary>
        static int ExamWithSubjects(out int[] subjects)
        {
            TestDatabase.Fresh();
            var subjectDB = new SubjectDB();
            foreach (string name in new[] { "Maths", "Physics", "English" }) subjectDB.AddSubject(new Subject { Name = name, Code = name });
            subjects = subjectDB.GetAllSubject().Select(s => s.Id).ToArray();
            return new ExamDB().AddExam(new Exam { Name = "Quarter 1", Type = "Quarter" });
        }

        [Fact]
        public void EachGroupGetsItsOwnSubjects()
        {
            int exam = ExamWithSubjects(out int[] s);
            var groups = new ExamGroupSubjectDB();
            // Physics belongs to the group even though it is unchecked.
            groups.AddGroup(new ExamGroupSubject { Name = "Sciences", ExamId = exam }, new[] { Pick(s[0], "Maths", 60, true), Pick(s[1], "Physics", 40, false) });
            groups.AddGroup(new ExamGroupSubject { Name = "Languages", ExamId = exam }, new[] { Pick(s[2], "English", 100, true) });

            var all = new ExamGroupSubjectDB();
            int second = all.GetExamGroupSubject(exam).Single(g => g.Name == "Languages").Id;
            // GetGroupById returns only the second group's rows.
            Assert.Equal(new[] { "English" }, all.GetGroupById(second).Select(r => r.subjects.SubjectName));
            // GetGroupSubject counts subject rows across all groups of the exam: two plus one.
            Assert.Equal(3, all.GetGroupSubject(exam).Count);
        }

        [Fact]
        public void MarkFormatsEditedTogetherAndAGoneOneFailsChangingNone()
        {
            int exam = ExamWithSubjects(out int[] s);
            new MarksFormatDB().AddMarkFormat(new MarksFormat { Name = "Written", TotalMarks = 50, ExamId = exam });
            int written = new MarksFormatDB().GetMarksFormat(exam).Single().Id;

            // Editing by id changes the name and total of the existing format rather than adding
            // another.
            new MarksFormatDB().EditMarksFormat(new List<MarksFormat> { new MarksFormat { Id = written, Name = "Oral", TotalMarks = 40, ExamId = exam } });
            Assert.Equal(new[] { "Oral 40" }, new MarksFormatDB().GetMarksFormat(exam).Select(f => f.Name + " " + f.TotalMarks));

            // Still a single format after the edit.
            int oral = new MarksFormatDB().GetMarksFormat(exam).Single().Id;
            // The second item carries the earlier Written id, so the call must throw. The check
            // below shows the first item's change was not kept either.
            Assert.ThrowsAny<Exception>(() => new MarksFormatDB().EditMarksFormat(new List<MarksFormat> {
                new MarksFormat { Id = oral, Name = "Test", ExamId = exam }, new MarksFormat { Id = written, Name = "Gone", ExamId = exam } }));
            Assert.Equal(new[] { "Oral 40" }, new MarksFormatDB().GetMarksFormat(exam).Select(f => f.Name + " " + f.TotalMarks));
        }

        [Fact]
        public void EditGroupReplacesItsSubjectsWeightsAndStatus()
        {
            int exam = ExamWithSubjects(out int[] s);
            var groups = new ExamGroupSubjectDB();
            groups.AddGroup(new ExamGroupSubject { Name = "Sciences", ExamId = exam }, new[] { Pick(s[0], "Maths", 60, true), Pick(s[1], "Physics", 40, false) });
            int id = groups.GetExamGroupSubject(exam).Single().Id;

            // Replaces the group's name and its whole subject list: Maths drops out, Physics gets
            // a new weight and status, and English is added.
            groups.EditGroup(new ExamGroupSubject { Id = id, Name = "Core", BigName = "Physics-English" }, new[] { Pick(s[1], "Physics", 30, true), Pick(s[2], "English", 70, false) });

            var rows = new ExamGroupSubjectDB().GetGroupById(id);
            Assert.Equal("Core", rows[0].GroupName);
            // Status is stored as 1 or 0 from isChecked, and the rows keep the order given.
            Assert.Equal(new[] { "Physics:30:1", "English:70:0" }, rows.Select(r => r.subjects.SubjectName + ":" + r.subjects.Weight + ":" + r.subjects.Status));
        }
    }
}
