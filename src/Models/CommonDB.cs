/*
 * Assembles a student's full fee picture from three sources: the stored student found by search,
 * the student-specific fees, and grade fees paired with the student's own grade-fee rows. Updates
 * are passed on unchanged to GradeStudentFeeComplete.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class CommonDB
    {
        Database1Entities DB = new Database1Entities();

        internal StudentCompleteFeeStructureViewModel GetStudentCompleteFee(Student student)
        {
            // The search result replaces the argument, so later steps use the stored Id and Grade.
            // When no student matches, the method returns null before any fee lookup.
            student = new StudentDB().SearchStudent(student);
            if (student == null)
                return null;
            List<StudentSpecificFee> sfeelist = new StudentSpecificFeeDB().GetStudentFee(student.Id);
            // The student's grade is held as a name and is mapped to its id here for the grade-fee
            // join.
            int gradeid = new GradeDB().GetGradeIdByName(student.Grade);

            List<GradeStudentFeeComplete> gfeelist = new GradeStudentFeeComplete().GetGradeStudentFeeCompleteList(gradeid,student.Id);

            return new StudentCompleteFeeStructureViewModel() { Student = student, StudentSpecificFeeList = sfeelist,GradeStudentCompleteList = gfeelist };
        }

        internal void UpdateStudentCompleteFee(StudentCompleteFeeStructureViewModel obj,System.DateTime nextDueDate)
        {
            // All fee updating and invoicing happens in GradeStudentFeeComplete, which receives
            // nextDueDate as given.
            new GradeStudentFeeComplete().UpdateStudentGradeFee(obj, nextDueDate);
           
        }
    }
}
