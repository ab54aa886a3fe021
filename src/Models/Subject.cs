/*
 * Entity for a school subject with a name and code, linked to class teachers, grades, groups and
 * student marks.
 */
namespace SchoolManagementSystem.Models
{
    using System.Collections.Generic;
    
    public class Subject
    {
        /// <summary>
        /// The four navigation collections start as empty HashSets, so related rows can be added to
        /// a new Subject without null checks.
        /// </summary>
        public Subject()
        {
            this.ClassSubjectTeachers = new HashSet<ClassSubjectTeacher>();
            this.GradeSubjects = new HashSet<GradeSubject>();
            this.GroupSubjects = new HashSet<GroupSubject>();
            this.StudentMarks = new HashSet<StudentMark>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    
        public virtual ICollection<ClassSubjectTeacher> ClassSubjectTeachers { get; set; }
        public virtual ICollection<GradeSubject> GradeSubjects { get; set; }
        public virtual ICollection<GroupSubject> GroupSubjects { get; set; }
        public virtual ICollection<StudentMark> StudentMarks { get; set; }
    }
}
