/*
 * View model for a teacher's class-subject assignment that can also build a list of itself from
 * ClassSubjectTeacher rows. For each row it looks up the grade name through ClassDB and GradeDB
 * and joins it with the class name into one label.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class TeacherSubjectViewModel
    {
        public int Id
        {
            get;
            set;
        }
        public int? ClassId
        {
            get;
            set;
        }
        public int? TeacherId
        {
            get;
            set;
        }
        public int? SubjectId
        {
            get;
            set;
        }
        public string Grade
        {
            get;
            set;
        }
        public string Subject
        {
            get;
            set;
        }
        public List<TeacherSubjectViewModel> GetTeacherSubjectViewModel(List<ClassSubjectTeacher> list)
        {
            List<TeacherSubjectViewModel> model = new List<TeacherSubjectViewModel>();
            foreach(var item in list)
            {
                // Reads ClassId.Value, so every row needs a class id; a new ClassDB and a new
                // GradeDB are created for each row.
                var grade = new GradeDB().GetGradeNameById(new ClassDB().GetGradeId(item.ClassId.Value));
                var subject = item.Subject.Name;
                var classId = item.Id;
                var className = item.Class.ClassName;
                // Id holds the assignment row's id, not the class id; a grade "Five" with class
                // "A" gives Grade "Five(A)".
                model.Add(new TeacherSubjectViewModel
                {
                    Id = classId,
                    Grade = grade + "(" + className + ")",
                    Subject = subject,
                    ClassId = item.ClassId,
                    TeacherId = item.TeacherId,
                    SubjectId = item.SubjectId
                });
            }
            return model;
        }
    }
}
