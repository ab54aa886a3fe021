/*
 * Entity for an employee. It holds personal details, qualification, experience split into years
 * and months, passport and Iqama numbers with expiry dates, address, contact details, UserName and
 * Password, status and category. It also has collections of subject assignments, attendance rows
 * and leave rows.
 */
namespace SchoolManagementSystem.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Employee
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so a new instance never has null navigation
        /// collections and can take child rows at once.
        /// </summary>
        public Employee()
        {
            this.ClassSubjectTeachers = new HashSet<ClassSubjectTeacher>();
            this.EmployeeAttendences = new HashSet<EmployeeAttendence>();
            this.EmployeeLeaves = new HashSet<EmployeeLeave>();
        }
    
        public int Id { get; set; }
        public string FullName { get; set; }
        public Nullable<System.DateTime> DateOfJoining { get; set; }
        public Nullable<System.DateTime> DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Religion { get; set; }
        public string Qulification { get; set; }
        public Nullable<int> TotalExperienceYears { get; set; }
        public Nullable<int> TotalExperienceMonths { get; set; }
        public string PassportNumber { get; set; }
        public Nullable<System.DateTime> PassportExpiry { get; set; }
        public string Nationality { get; set; }
        /// <summary>
        /// Held as a nullable int, so only numeric values that fit in Int32 can be stored.
        /// </summary>
        public Nullable<int> IqamaNo { get; set; }
        public Nullable<System.DateTime> IqamaExpiry { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string HomePhone { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public Nullable<int> Status { get; set; }
        public string Category { get; set; }
    
        public virtual ICollection<ClassSubjectTeacher> ClassSubjectTeachers { get; set; }
        public virtual ICollection<EmployeeAttendence> EmployeeAttendences { get; set; }
        public virtual ICollection<EmployeeLeave> EmployeeLeaves { get; set; }
    }
}
