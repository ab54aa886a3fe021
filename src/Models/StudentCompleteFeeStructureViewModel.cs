/*
 * Carries the result of CommonDB.GetStudentCompleteFee: the student, their specific fees and the
 * grade-fee pairs. It is passed back in unchanged for the update.
 */
using System.Collections.Generic;
namespace SchoolManagementSystem.Models
{
    public class StudentCompleteFeeStructureViewModel
    {
        public Student Student { get; set; }
        public List<StudentSpecificFee> StudentSpecificFeeList { get; set; }
        public List<GradeStudentFeeComplete> GradeStudentCompleteList { get; set; }
    }
}
