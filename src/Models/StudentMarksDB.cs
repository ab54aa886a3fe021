/*
 * Stores and reads exam marks for a class. AddMarksByList queues every given mark and saves them
 * with a single SaveChanges call. GetMarks returns one row per student with one mark per marks
 * format of an exam for a single subject. GetMarksByClass returns one row per student with one
 * total per subject of the class's grade, summed over the exam's formats, along with the subject
 * names in the same order. The catch blocks rethrow the exception unchanged.
 */
using SchoolManagementSystem.Models.ViewModelClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class StudentMarksDB
    {
        private Database1Entities DB = new Database1Entities();
        
        internal void AddMarksByList(List<StudentMark> marks)
        {
            try
            {
                foreach (StudentMark m in marks)
                {
                    DB.StudentMarks.Add(m);
                }
                // A single save covers the whole list, not one save per mark.
                DB.SaveChanges();
            }
            catch (Exception)
            { throw; }

        }
        
        internal List<StudentMarksViewModel> GetMarks(int ClassId, int SubjectId,int ExamId)
        {
            var marksVm = new List<StudentMarksViewModel>();

            try
            {
                var SMList = DB.MarksFormats.Where(x => x.ExamId == ExamId).ToList();
                var list = DB.Students.Where(x => x.ClassId == ClassId);
                foreach(var std in list)
                {
                    StudentMarksViewModel vm = new StudentMarksViewModel();
                    // String concatenation treats a null name part as empty but keeps its spaces,
                    // so missing parts leave extra spaces in the name.
                    vm.StudentName = std.FirstName + " " + std.SecondName + " " + std.ThirdName + " " + std.FourthName;
                    // Marks are added in the order the format query returned them, so each
                    // position in vm.marks matches the same position in SMList for every student.
                    foreach(var sm in SMList)
                    {
                        var studentMark = DB.StudentMarks.Where(x => x.StudentId == std.Id && x.MarkFormatId == sm.Id && x.SubjectId == SubjectId).FirstOrDefault();
                        // A missing mark counts as zero, as in the class result.
                        vm.marks.Add(studentMark != null ? studentMark.Marks ?? 0 : 0);
                    }
                    marksVm.Add(vm);
                }
                
            }
            catch (Exception)
            { throw; }

            return marksVm;
        }

        internal StudentFormatViewModel GetMarksByClass(int ClassId,  int ExamId)
        {
            StudentFormatViewModel stdFVm = null;
            List<StudentMarksViewModel> marksVm = new List<StudentMarksViewModel>();
            List<String> Subjects = new List<String>();
            // The exam subjects come from the class's grade, not from the class itself.
            var gradeId = DB.Classes.Where(x => x.Id == ClassId).FirstOrDefault().GradeId;
            // Joins the grade's subject links to Subjects and keeps each subject's name and id.
            var subjList = DB.GradeSubjects.Join(DB.Subjects, gs => gs.SubjectId, subj => subj.Id, (gs, subj) => new { gs, subj }).Where(h => h.gs.GradeId == gradeId).Select(h => new { h.subj.Name, h.subj.Id }).ToList();
            var list = DB.Students.Where(x => x.ClassId == ClassId);
            var SMList = DB.MarksFormats.Where(x => x.ExamId == ExamId).ToList();
            // Names are listed in subjList order, and the student loop below walks subjList in
            // that same order, so Subjects[i] labels marks[i] in every row.
            foreach(var subject in subjList)
            {
                Subjects.Add(subject.Name);
            }
            foreach (var std in list)
            {
                StudentMarksViewModel vm = new StudentMarksViewModel();
                vm.StudentName = std.FirstName + " " + std.SecondName + " " + std.ThirdName + " " + std.FourthName;
                foreach (var sub in subjList)
                {
                    // Example: a subject with a format scored 20, another scored 35, and a third
                    // with no mark row gives 20 + 35 + 0 = 55.
                    int totalMarks = 0;
                    foreach (var sm in SMList)
                    {
                        var studentMark = DB.StudentMarks.Where(x => x.StudentId == std.Id && x.MarkFormatId == sm.Id && x.SubjectId == sub.Id).FirstOrDefault();
                        if(studentMark != null)
                        {
                            totalMarks += studentMark.Marks ?? 0;
                        }
                    }
                    vm.marks.Add(totalMarks);
                }
                marksVm.Add(vm);
            }
            stdFVm = new StudentFormatViewModel(marksVm, Subjects);
            return stdFVm;
        }
    }
}
