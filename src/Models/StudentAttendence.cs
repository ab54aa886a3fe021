/*
 * Entity for one attendance mark: a student, the class it was taken in, the date, and the mark as
 * free text.
 */
using System;

namespace SchoolManagementSystem.Models
{
    public class StudentAttendence
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public int ClassId { get; set; }
        public System.DateTime Date { get; set; }
        public string Attendance { get; set; }
    
        public virtual Class Class { get; set; }
        public virtual Student Student { get; set; }
    }
}
