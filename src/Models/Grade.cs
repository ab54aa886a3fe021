/*
 * Entity for one grade, holding its name, an optional student limit and an optional current count,
 * plus navigation collections to its buses, exams, fees, subjects and inventory. The constructor
 * sets every collection to an empty HashSet, so a new grade can take related items before it is
 * saved.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Grade
    {
        public Grade()
        {
            this.Buses = new HashSet<Bus>();
            this.Exams = new HashSet<Exam>();
            this.GradeFees = new HashSet<GradeFee>();
            this.GradeSubjects = new HashSet<GradeSubject>();
            this.InventoryItems = new HashSet<InventoryItem>();
            this.InventoryPackages = new HashSet<InventoryPackage>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public Nullable<int> MaxStudents { get; set; }
        public Nullable<int> CurrentStudentCount { get; set; }
    
        public virtual ICollection<Bus> Buses { get; set; }
        public virtual ICollection<Exam> Exams { get; set; }
        public virtual ICollection<GradeFee> GradeFees { get; set; }
        public virtual ICollection<GradeSubject> GradeSubjects { get; set; }
        public virtual ICollection<InventoryItem> InventoryItems { get; set; }
        public virtual ICollection<InventoryPackage> InventoryPackages { get; set; }
    }
}
