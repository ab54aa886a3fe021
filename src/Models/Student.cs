/*
 * Entity for one student row, holding identity documents, personal and contact details, prior
 * schooling, emergency and parent contacts, and the login credentials that StudentDB checks.
 * Navigation properties link the row to bus assignments, attendance, fees, invoices, leaves, marks
 * and inventory orders, and the constructor makes every collection usable right after creation.
 */
using System;
using System.Collections.Generic;

namespace SchoolManagementSystem.Models
{
    public class Student
    {
        /// <summary>
        /// Each collection starts as an empty HashSet so code can add related rows to a new student
        /// before it is saved, without null checks.
        /// </summary>
        public Student()
        {
            this.BusStudents = new HashSet<BusStudent>();
            this.InventoryOrders = new HashSet<InventoryOrder>();
            this.StudentAttendences = new HashSet<StudentAttendence>();
            this.StudentGradeFees = new HashSet<StudentGradeFee>();
            this.StudentInvoices = new HashSet<StudentInvoice>();
            this.StudentLeaves = new HashSet<StudentLeave>();
            this.StudentMarks = new HashSet<StudentMark>();
            this.StudentSpecificFees = new HashSet<StudentSpecificFee>();
        }

        /// <summary>
        /// Key used by every StudentDB lookup; the Send methods also insert it into messages as the
        /// roll number.
        /// </summary>
        public int Id { get; set; }
        public Nullable<int> Quater { get; set; }
        public Nullable<System.DateTime> DateOfJoining { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string FourthName { get; set; }
        public string ArabicFirstName { get; set; }
        public string ArabicSecondName { get; set; }
        public string ArabicThirdName { get; set; }
        public string ArabicFourthName { get; set; }
        public string PassportNumber { get; set; }
        public Nullable<System.DateTime> PassportExpiry { get; set; }
        /// <summary>
        /// Stored as a number, so a value with leading zeros or non-digits cannot be kept here,
        /// unlike FatherIqamaNumber, which is text.
        /// </summary>
        public Nullable<int> IqamaNo { get; set; }
        public Nullable<System.DateTime> IqamaExpiry { get; set; }
        /// <summary>
        /// Grade holds a text name and GradeId a number; StudentDB filters on each separately and
        /// never derives one from the other.
        /// </summary>
        public string Grade { get; set; }
        public Nullable<int> GradeId { get; set; }
        /// <summary>
        /// Class is a copy of the class name that StudentDB refreshes from ClassId when a student
        /// is added, edited or moved, while Class1 is the navigation to the class row itself.
        /// </summary>
        public string Class { get; set; }
        public Nullable<int> ClassId { get; set; }
        public Nullable<System.DateTime> DateOfBirth { get; set; }
        public string PlaceOfBirth { get; set; }
        public string Gender { get; set; }
        public string Nationality { get; set; }
        public string Language { get; set; }
        public string Religion { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string HomePhone { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public Nullable<int> Weight { get; set; }
        public Nullable<int> Height { get; set; }
        public Nullable<int> BloodGroup { get; set; }
        public string Disability { get; set; }
        public string SpeicialNeeds { get; set; }
        public string PreviousInstitue { get; set; }
        public Nullable<int> PassingYear { get; set; }
        public Nullable<int> TotalMarks { get; set; }
        public Nullable<int> ObtainedMarks { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyMobile_ { get; set; }
        public string EmergencyPhone { get; set; }
        public string EmergencyEmail { get; set; }
        public string FatherName { get; set; }
        public string FatherIqamaNumber { get; set; }
        public Nullable<System.DateTime> FatherIqamaExpiry { get; set; }
        public string FatherMobile { get; set; }
        public string FatherEmail { get; set; }
        public string MotherName { get; set; }
        public string MotherMobile { get; set; }
        public string MotherEmail { get; set; }
        /// <summary>
        /// StudentDB.AddStudent builds UserName from the first and fourth names plus a number, and
        /// login compares both fields by exact equality.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
    
        /// <summary>
        /// These are virtual so Entity Framework can load the related rows lazily through proxy
        /// types when the context allows it.
        /// </summary>
        public virtual ICollection<BusStudent> BusStudents { get; set; }
        public virtual Class Class1 { get; set; }
        public virtual ICollection<InventoryOrder> InventoryOrders { get; set; }
        public virtual ICollection<StudentAttendence> StudentAttendences { get; set; }
        public virtual ICollection<StudentGradeFee> StudentGradeFees { get; set; }
        public virtual ICollection<StudentInvoice> StudentInvoices { get; set; }
        public virtual ICollection<StudentLeave> StudentLeaves { get; set; }
        public virtual ICollection<StudentMark> StudentMarks { get; set; }
        public virtual ICollection<StudentSpecificFee> StudentSpecificFees { get; set; }
    }
}
