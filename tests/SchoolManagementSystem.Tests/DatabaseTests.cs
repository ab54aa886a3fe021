using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void SignInRuleFindsTheSeededAdminAndRefusesAWrongPassword()
        {
            TestDatabase.Fresh();
            var employees = new EmployeeDB();

            Employee admin = employees.GetEmployee("admin", "admin");

            Assert.NotNull(admin);
            Assert.Equal("Admin", admin.Category);
            Assert.Null(employees.GetEmployee("admin", "Admin"));
            Assert.Null(employees.GetEmployee("nobody", "admin"));
        }

        [Fact]
        public void SubjectsAddedToAGradeComeBackThroughTheJoin()
        {
            TestDatabase.Fresh();
            Grade grade = new GradeDB().AddNewGrade(new Grade { Name = "Grade 5", MaxStudents = 30 });
            var subjects = new SubjectDB();
            subjects.AddSubject(new Subject { Name = "Science", Code = "SC5" });
            subjects.AddSubject(new Subject { Name = "Art", Code = "AR5" });
            int science = subjects.GetAllSubject().Single(s => s.Name == "Science").Id;

            new GradeSubjectDB().AddNewSubjects(new[] { new GradeSubject { GradeId = grade.Id, SubjectId = science, LecsPerWeek = 4 } }.ToList());

            Assert.Equal(new[] { "Science" }, new GradeSubjectDB().GetSubjectByGradeId(grade.Id).Select(s => s.Name));
        }
    }
}
