/*
 * Entity for a class in a grade and batch, with its section and student count. It holds
 * collections of its exam publications, students, attendance, leaves, marks and subject-teacher
 * links.
 */
using System;
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public class Class
    {
        /// <summary>
        /// Every navigation collection starts as an empty HashSet, so code can add to a new Class
        /// without null checks.
        /// </summary>
        public Class()
        {
            this.ExamPublsihs = new HashSet<ExamPublsih>();
            this.Students = new HashSet<Student>();
            this.StudentAttendences = new HashSet<StudentAttendence>();
            this.StudentLeaves = new HashSet<StudentLeave>();
            this.StudentMarks = new HashSet<StudentMark>();
            this.ClassSubjectTeachers = new HashSet<ClassSubjectTeacher>();
        }

        public int Id { get; set; }
        /// <summary>
        /// GradeId has no Grade navigation property here, unlike BatchId, which has Batch.
        /// </summary>
        public Nullable<int> GradeId { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<int> CurrentStudentCount { get; set; }
    
        public virtual Batch Batch { get; set; }
        public virtual ICollection<ExamPublsih> ExamPublsihs { get; set; }
        public virtual ICollection<Student> Students { get; set; }
        public virtual ICollection<StudentAttendence> StudentAttendences { get; set; }
        public virtual ICollection<StudentLeave> StudentLeaves { get; set; }
        public virtual ICollection<StudentMark> StudentMarks { get; set; }
        public virtual ICollection<ClassSubjectTeacher> ClassSubjectTeachers { get; set; }
    }
}
