/*
 * Covers setting up a grade with subjects, classes, subject teachers and students. GradeClassTests
 * works through the admin pages with the Site fixture: it seeds rows by SQL under distinct names,
 * follows each wizard step by checking admin.Url after a post, and confirms the stored result with
 * SQL. GradeClassRuleTests calls the model DB classes against the database that TestDatabase.Fresh
 * resets and builds its rows through Database1Entities.
 */
using System.Collections.Generic;
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class GradeClassTests
    {
        readonly Site site;

        public GradeClassTests(Site site)
        {
            this.site = site;
        }


        [Fact]
        public void WizardSetsUpAGradeWithSubjectsClassTeachersAndStudents()
        {
            string math = site.Insert("INSERT INTO Subjects (Name, Code) VALUES ('Wizard Math', 'WM1');");
            string poetry = site.Insert("INSERT INTO Subjects (Name, Code) VALUES ('Wizard Poetry', 'WP1');");
            string batch = site.Insert("INSERT INTO Batches (Name) VALUES ('Wizard Batch');");
            string teacher = site.Insert("INSERT INTO Employees (FullName, Gender, Category, Status) VALUES ('Wanda Wise', 'Female', 'Academic', 1);");
            var admin = site.Admin();

            // Creating the grade redirects to the subjects step, carrying the URL-encoded grade
            // name (the space becomes %20) and the new grade's id.
            admin.Post("/Admin/AddNewGrade2", "GradeName", "Wizard Grade", "GradeMaxStudent", "30");
            string grade = site.Sql("SELECT Id FROM Grades WHERE Name = 'Wizard Grade';");
            Assert.Equal("/Admin/AddSubjectsInGrade?gradeName=Wizard%20Grade&gradeId=" + grade, admin.Url);
            // The students are inserted after the grade exists so they carry its id and have no
            // class yet. This makes them the candidates the wizard offers later.
            string amal = site.Insert("INSERT INTO Students (FirstName, Grade, GradeId) VALUES ('Amal', 'Wizard Grade', " + grade + ");");
            string badr = site.Insert("INSERT INTO Students (FirstName, Grade, GradeId) VALUES ('Badr', 'Wizard Grade', " + grade + ");");

            // A grade name that matches no grade must leave the subjects unsaved.
            Assert.Contains("Subjects not saved", admin.Post("/Admin/AddSubjectsInGrade2", "gradeName", "No Such Grade", "gs[0].SubjectId", math));
            // The gs[i] indexed names bind to a list of subject entries, each with its lectures
            // per week.
            admin.Post("/Admin/AddSubjectsInGrade2", "gradeName", "Wizard Grade",
                "gs[0].SubjectId", math, "gs[0].LecsPerWeek", "5", "gs[1].SubjectId", poetry, "gs[1].LecsPerWeek", "3");
            Assert.Equal("/Admin/AddClassInGrade?gradeName=Wizard%20Grade&gradeId=" + grade, admin.Url);
            // The class step's response and a reload of the redirected URL must both list the
            // grade's subjects, including poetry.
            string page = admin.Post("/Admin/AddClassInGrade2", "GradeId", grade, "ClassName", "W1", "Section", "Morning", "BatchId", batch);
            Assert.Contains("Wizard Poetry", page);
            Assert.Contains("Wizard Poetry", admin.Get(admin.Url));
            string cls = site.Sql("SELECT Id FROM Classes WHERE GradeId = " + grade + ";");
            // Poetry is posted with an empty TeacherId. The response must offer both unplaced
            // students of the grade as options, identified by their ids.
            page = admin.Post("/Admin/AssignSubjectsToTeacher2", "ClassId", cls,
                "ct[0].SubjectId", math, "ct[0].TeacherId", teacher, "ct[1].SubjectId", poetry, "ct[1].TeacherId", "");
            Assert.Contains("value=\"" + amal + "\"", page);
            Assert.Contains("value=\"" + badr + "\"", page);
            // No class id is posted here, so the server must take the class from the earlier
            // wizard steps.
            admin.Post("/Admin/AddStudentsInClass2", "addedStudents", amal, "addedStudents", badr);

            // Both students now carry the new class id; Sql returns one row per line.
            Assert.Equal(cls + "\n" + cls, site.Sql("SELECT ClassId FROM Students WHERE Id IN (" + amal + ", " + badr + ");"));
            // The check expects only the math row, with the teacher that was posted for it.
            Assert.Equal(math + "|" + teacher, site.Sql("SELECT SubjectId || '|' || TeacherId FROM ClassSubjectTeachers WHERE ClassId = " + cls + ";"));
        }

        [Fact]
        public void ClassAddedToAGradeIsListedThereAndItsEditShows()
        {
            string batch = site.Insert("INSERT INTO Batches (Name) VALUES ('Class Batch');");
            // Another grade already has a class named Rose. Adding Rose below must still succeed,
            // because the new class is in a different grade.
            string other = site.Insert("INSERT INTO Grades (Name) VALUES ('Other Grade');");
            site.Sql("INSERT INTO Classes (GradeId, ClassName) VALUES (" + other + ", 'Rose');");
            string grade = site.Insert("INSERT INTO Grades (Name) VALUES ('Class Grade');");
            var admin = site.Admin();

            admin.Post("/Admin/AddNewClass2", "gradeName", grade);
            admin.Post("/Admin/AddClassInGrade2", "GradeId", grade, "ClassName", "Rose", "Section", "Noon", "BatchId", batch);
            string cls = site.Sql("SELECT Id FROM Classes WHERE GradeId = " + grade + ";");
            // Adding a class outside the wizard still moves on to assigning subject teachers for
            // that class.
            Assert.Equal("/Admin/AssignSubjectsToTeacher?classId=" + cls, admin.Url);
            Assert.Contains("<td>Rose</td><td>Noon</td><td>Class Batch</td>", admin.Get("/Admin/ViewAllClassesInGrade/" + grade));
            admin.Get("/Admin/AddClassInGrade?gradeName=Class%20Grade&gradeId=" + grade);

            Assert.Contains("value=\"Rose\"", admin.Get("/Admin/EditClass/" + cls));
            // Posting the edit returns the grade's class list, which must show the new name and
            // section.
            string list = admin.Post("/Admin/EditClass", "Id", cls, "ClassName", "Tulip", "Section", "Dusk", "BatchId", batch);
            Assert.Equal("/Admin/ViewAllClassesInGrade/" + grade, admin.Url);
            Assert.Contains("<td>Tulip</td><td>Dusk</td>", list);
        }

        [Fact]
        public void SubjectTeacherChangedShowsInTheClassListAndDeletedLeavesIt()
        {
            // Inserts only the columns the subject-teacher pages read.
            string cls = site.Insert("INSERT INTO Classes (ClassName) VALUES ('Teach Class');");
            string subject = site.Insert("INSERT INTO Subjects (Name, Code) VALUES ('Teach Chemistry', 'TC1');");
            string first = site.Insert("INSERT INTO Employees (FullName, Category) VALUES ('Tariq First', 'Academic');");
            string second = site.Insert("INSERT INTO Employees (FullName, Category) VALUES ('Tala Second', 'Academic');");
            string row = site.Insert("INSERT INTO ClassSubjectTeachers (ClassId, SubjectId, TeacherId) VALUES (" + cls + ", " + subject + ", " + first + ");");
            var admin = site.Admin();

            Assert.Contains("Tariq First", admin.Get("/Admin/EditSubjectTeacherInClass/" + row));
            // Only the teacher changes. The response is the class's subject-teacher list.
            string list = admin.Post("/Admin/EditSubjectTeacherInClass", "Id", row, "ClassId", cls, "TeacherId", second);
            Assert.Equal("/Admin/ViewAllSubjectTeacherInClass/" + cls, admin.Url);
            Assert.Contains("<td>Teach Chemistry</td><td>Tala Second</td>", list);

            // Deleting is done by a GET that redirects back to the same list, which no longer has
            // the row.
            list = admin.Get("/Admin/DeleteSubjectTeacherInClass/" + row);
            Assert.Equal("/Admin/ViewAllSubjectTeacherInClass/" + cls, admin.Url);
            Assert.DoesNotContain("Teach Chemistry", list);
        }
    }

    /// <summary>
    /// Tests the model DB classes directly against the database that TestDatabase.Fresh resets,
    /// without the Site fixture.
    /// </summary>
    public class GradeClassRuleTests
    {
        [Fact]
        public void GradeNameCheckRefusesOnlyANameAlreadyTaken()
        {
            TestDatabase.Fresh();
            var grades = new GradeDB();
            // The name is free on an empty database, taken once a grade uses it, and a different
            // name stays free. The new GradeDB instances show that the check reads the database.
            Assert.True(grades.ValidateGradeName("Grade 9"));

            grades.AddNewGrade(new Grade { Name = "Grade 9", MaxStudents = 25 });

            Assert.False(new GradeDB().ValidateGradeName("Grade 9"));
            Assert.True(new GradeDB().ValidateGradeName("Grade 10"));
        }

        [Fact]
        public void SubjectsOfAClassAreTheOnesLinkedToIt()
        {
            TestDatabase.Fresh();
            var db = new Database1Entities();
            var a = db.Classes.Add(new Class { ClassName = "A" });
            var b = db.Classes.Add(new Class { ClassName = "B" });
            var maths = db.Subjects.Add(new Subject { Name = "Maths" });
            var art = db.Subjects.Add(new Subject { Name = "Art" });
            db.SaveChanges();
            // Link rows in another order than the classes, so a link row's id cannot stand for a class id.
            foreach (var link in new[] { new ClassSubjectTeacher { ClassId = b.Id, SubjectId = art.Id }, new ClassSubjectTeacher { ClassId = a.Id, SubjectId = maths.Id }, new ClassSubjectTeacher { ClassId = b.Id, SubjectId = maths.Id } })
            {
                db.ClassSubjectTeachers.Add(link);
                // Saving after each add assigns ids in array order, which the comment above relies
                // on.
                db.SaveChanges();
            }

            // The names are sorted so the check does not depend on the order the query returns.
            // Class b is linked to Art and Maths only.
            Assert.Equal(new[] { "Art", "Maths" }, new ClassSubjectTeacherDB().GetSubjectByClassId(b.Id).Select(x => x.Name).OrderBy(n => n));
        }

        [Fact]
        public void WizardOffersTheGradesUnassignedStudentsAndPutsThemInTheNewClass()
        {
            TestDatabase.Fresh();
            Grade grade = new GradeDB().AddNewGrade(new Grade { Name = "Grade 4" });
            var old = new Class { GradeId = grade.Id, ClassName = "A" };
            // Two classes with the same name in one grade. The assert below makes sure their ids
            // differ, so lookups by class id cannot mix them up.
            var fresh = new Class { GradeId = grade.Id, ClassName = "A" };
            new ClassDB().AddNewClass(old);
            new ClassDB().AddNewClass(fresh);
            var db = new Database1Entities();
            var waiting = new Student { FirstName = "Waiting", Grade = "Grade 4", GradeId = grade.Id };
            db.Students.Add(waiting);
            db.Students.Add(new Student { FirstName = "Placed", Grade = "Grade 4", GradeId = grade.Id, ClassId = old.Id });
            db.Students.Add(new Student { FirstName = "Elsewhere", Grade = "Grade 5" });
            db.SaveChanges();

            Assert.NotEqual(old.Id, fresh.Id);
            // Only the grade's students without a class are offered. One student already has a
            // class, and another is in a different grade.
            Assert.Equal(new[] { "Waiting" }, new SubjectDB().GetStudentListInClassGrade(grade.Id, fresh.Id).Select(s => s.FirstName));

            // The id 99999 has no student. The call must skip it without failing and still place
            // the real student.
            new StudentDB().UpdateStudentClassById(new List<int> { 99999, waiting.Id }, fresh.Id);

            // Once placed, the student is no longer offered.
            Assert.Empty(new SubjectDB().GetStudentListInClassGrade(grade.Id, fresh.Id));
            // s.Class carries the class name, "A".
            Assert.Equal(new[] { "Waiting|A" }, new StudentDB().GetAllStudentsByClassId(fresh.Id).Select(s => s.FirstName + "|" + s.Class));
        }
    }
}
