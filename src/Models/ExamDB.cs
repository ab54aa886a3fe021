/*
 * Manages exams and their per-class publish rows through one context per instance. Adding an exam
 * saves it first so it gets an Id, then creates an unpublished row for each class of its grade.
 * Lookups swallow errors and return null, while UpdateExam lets errors through. Publish flags can
 * be set on all rows at once or toggled one row at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace SchoolManagementSystem.Models
{
    public class ExamDB
    {
        Database1Entities DB = new Database1Entities();
        internal int AddExam(Exam ex)
        {
            DB.Exams.Add(ex);
            DB.SaveChanges();
            // SaveChanges has set the new exam's Id.
            int maxid = ex.Id;
            // Classes are matched on grade only, so each class of the grade gets a row whatever
            // the exam's BatchId, and each row takes its class's own BatchId. With three classes
            // in the grade, three rows are added, all with Publsih 0.
            List<Class> clist = DB.Classes.Where(x => x.GradeId == ex.GradeId).ToList();
            for (int j = 0; j < clist.Count; j++)
            {
                ExamPublsih publish = new ExamPublsih();
                publish.ClassId = clist[j].Id;
                publish.ExamId = maxid;
                publish.BatchId = clist[j].BatchId;
                publish.Publsih = 0;
                DB.ExamPublsihs.Add(publish);
            }
            // This second save writes the publish rows. If it fails, the exam from the first save
            // remains stored.
            DB.SaveChanges();
            return maxid;
        }

        internal void DeleteExam(Exam ex)
        {
            // Find returns null for an unknown id, and that case is treated as nothing to delete.
            var del = DB.Exams.Find(ex.Id);
            if (del == null)
                return;
            DB.Exams.Remove(del);
            DB.SaveChanges();
        }

        internal void DeleteExamById(int id)
        {
            var del = DB.Exams.Find(id);
            if (del == null)
                return;
            DB.Exams.Remove(del);
            DB.SaveChanges();
        }

        internal ExamGradeViewModel GetAllExams()
        {
            ExamGradeViewModel egvm = new ExamGradeViewModel();
            // Loads every exam and every grade in full, with no filter.
            egvm.exam = DB.Exams.ToList();
            egvm.grade = DB.Grades.ToList();
            return egvm;
        }

        internal Exam GetExamById(int id)
        {
            Exam ex = null;
            // Any exception from Find is swallowed and reported as null, the same as a missing id.
            try
            {
                ex = DB.Exams.Find(id);
            }
            catch (Exception)
            {

            }
            return ex;
        }

        /// <summary>
        /// Errors, including an unknown Id, reach the caller.
        /// </summary>
        internal void UpdateExam(Exam exam)
        {
            try
            {
                Exam ex = DB.Exams.Find(exam.Id);
                ex.Name = exam.Name;
                ex.BatchId = exam.BatchId;
                ex.GradeId = exam.GradeId;
                ex.StartDate = exam.StartDate;
                ex.EndDate = exam.EndDate;
                ex.Type = exam.Type;
                DB.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal List<Exam> GetExamByGradeId(int id)
        {
            List<Exam> ex = DB.Exams.Where(x => x.GradeId == id).ToList();
            return ex;
        }

        internal Exam CheckExam(Exam exam)
        {
            Exam ex = null;
            try
            {
                // A result means an exam with the same batch, grade, name and type already exists.
                // Errors are swallowed and yield null, the same as no match.
                ex = DB.Exams.Where(x => x.BatchId == exam.BatchId && x.GradeId == exam.GradeId && x.Name.Equals(exam.Name) && x.Type.Equals(exam.Type)).FirstOrDefault();
            }
            catch
            {
            }
            return ex;
        }

        internal object GetExamByGradeBatchId(int GradeId, int BatchId)
        {
            List<SelectListItem> list = new List<SelectListItem>();
            List<Exam> li = DB.Exams.Where(x => x.GradeId == GradeId && x.BatchId == BatchId).ToList();
            foreach (Exam e in li)
            {
                // Each exam becomes a dropdown item, with its name as the text and its Id as the
                // value string.
                list.Add(new SelectListItem() { Text = e.Name, Value = e.Id + "" });
            }
            return list;
        }

        internal void UpdatePublishAll(int val)
        {
            // Loads every publish row across all exams and classes into the context and sets each
            // one to val in a single save.
            var db = DB.ExamPublsihs;
            foreach (ExamPublsih p in db)
            {
                p.Publsih = val;
            }
            DB.SaveChanges();
        }

        internal void UpdatePublish(int id)
        {
            ExamPublsih p = DB.ExamPublsihs.Find(id);
            // Only a stored 0 becomes 1, and every other value becomes 0. A row at 0 therefore
            // flips to 1 and back to 0 over two calls. The id must exist, because Find returns
            // null otherwise.
            if (p.Publsih == 0 && p.Publsih != null)
            {
                p.Publsih = 1;
            }
            else
            {
                p.Publsih = 0;
            }
            DB.SaveChanges();
        }
    }
}
