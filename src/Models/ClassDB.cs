/*
 * Reads and changes class records through one Entity Framework context held per instance, and
 * shapes them for views. Lookups by id or name return the first match, or a marker value when
 * nothing matches. The add, delete and edit methods commit at once with SaveChanges. The listing
 * methods join classes with grades and batches in the database, then copy each row into view
 * models or select-list items whose Value is the class id as text. GetGradeClassExam also runs
 * further queries for each class row to find its grade's exam, its batch and any publish record.
 */
using Newtonsoft.Json;
using SchoolManagementSystem.Models.ViewModelClasses;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class ClassDB
    {
        /// <summary>
        /// Every method of an instance shares this one context, so entities it loads are tracked
        /// and edits made to them are written by its later SaveChanges calls.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        /// <summary>
        /// Adds the class and commits at once; the return value is always null, so callers cannot
        /// use it to get the stored class.
        /// </summary>
        public Class AddNewClass(Class c)
        {
            DB.Classes.Add(c);
            DB.SaveChanges();
            return null;

        }
        public int GetClassIdByName(string name)
        {
           // The name must match exactly; with duplicate names, whichever matching row comes first
           // supplies the id, and -1 means no class has that name.
           var result= DB.Classes.FirstOrDefault(x => x.ClassName == name);
            
            if (result == null)
            {
                return -1;
            }
            else
            {
                return result.Id;
            }

        }

        /// <summary>
        /// Returns null rather than throwing when no class has the id.
        /// </summary>
        internal string GetClassNameById(int id)
        {
            var clas = DB.Classes.FirstOrDefault(x => x.Id == id);
            if (clas == null)
            {
                return null;
            }

            else
            {
                return clas.ClassName;
            }

        }

        /// <summary>
        /// Yields null when the id is unknown.
        /// </summary>
        internal Class GetClassById(int id)
        {
            var result= DB.Classes.FirstOrDefault(x => x.Id == id);
           return result;
        }

        /// <summary>
        /// Loads the row first because Remove works on an entity the context is tracking; the
        /// delete is committed straight away.
        /// </summary>
        internal void DeleteClassById(int id)
        {
            var result = DB.Classes.FirstOrDefault(x => x.Id == id);
            DB.Classes.Remove(result);
            DB.SaveChanges();
        }

        /// <summary>
        /// Copies only Section, BatchId and ClassName onto the tracked row; GradeId and any other
        /// fields of the passed class are not applied.
        /// </summary>
        internal void EditClass(Class clas)
        {
            var result = DB.Classes.FirstOrDefault(x => x.Id == clas.Id);
            result.Section = clas.Section;
            result.BatchId = clas.BatchId;
            result.ClassName = clas.ClassName;
            DB.SaveChanges();
           
        }

        /// <summary>
        /// Builds one row per class that has both a grade and a batch; both joins are inner joins,
        /// so a class missing either one is not listed.
        /// </summary>
        internal List<ClassGradeBatchViewModel> GetClassToSelect()
        {
            List < ClassGradeBatchViewModel > classes = new List<ClassGradeBatchViewModel>();
            var result = from clas in DB.Classes
                         join grad in DB.Grades
                         on clas.GradeId equals
                         grad.Id
                         select new
                         {
                             clas,
                             grad
                         };
             // Composes with the first query, so both joins run as a single database query when
             // the loop below enumerates it.
             var result1 = from h in result
                           join batch in DB.Batches
                           on h.clas.BatchId equals
                           batch.Id
                           select new
                           {
                               GradeId = h.grad.Id,
                               GradeName = h.grad.Name,
                               ClassId = h.clas.Id,
                             h.clas.ClassName,
                             h.clas.Section,
                             Batch=batch.Name
                           };


            foreach (var item in result1)
            {
                ClassGradeBatchViewModel temp = new ClassGradeBatchViewModel();
                temp.GradeId = item.GradeId;
                temp.GradeName = item.GradeName;
                temp.ClassId = item.ClassId;
                temp.ClassName = item.ClassName;
                temp.Section = item.Section;
                temp.BatchName = item.Batch;
                classes.Add(temp);
            }

            return classes;

        }
        /// <summary>
        /// Labels each class with its grade, e.g. grade "Five" and class "A" give "Five(A)"; a
        /// class without a matching grade is dropped by the inner join.
        /// </summary>
        internal object GetAllClassSelectListItems()
        {
            var results = from cls in DB.Classes
                         join grade in DB.Grades on cls.GradeId equals grade.Id
                          select new
                              {
                             cls,GradeName = grade.Name
                          };
            var result = results.ToList();
            List<SelectListItem> selectListItems = new List<SelectListItem>();
            foreach (var item in result)
            {
                selectListItems.Add(new SelectListItem
                {
                    Text = item.GradeName+"("+item.cls.ClassName+")",
                    Value = item.cls.Id+""
                });
            }
            return selectListItems;
        }

        /// <summary>
        /// Lists the classes in one grade, labelled as "ClassName(Section Batch)".
        /// </summary>
        internal object GetClassSelectListInGrade(int gradeId)
        {
         // Inner join on batch: a class in the grade without a stored batch does not appear in the
         // list.
         var temp=   from x in DB.Classes
                     join batch in DB.Batches
                     on x.BatchId equals
                     batch.Id
                         where x.GradeId==gradeId
                         select new
                         {
                          Class=x,
                          Batch=batch
                         };
            // Materialises the query before the loop, so the label strings are built in memory
            // rather than translated to SQL.
            var result = temp.ToList();
            List<SelectListItem> selectListItems = new List<SelectListItem>();
            foreach (var item in result)
            {
                selectListItems.Add(new SelectListItem
                {
                    Text = item.Class.ClassName+"("+item.Class.Section+" "+item.Batch.Name+")",
                    Value = item.Class.Id + ""
                });
            }
            return selectListItems;
        }

        internal int GetGradeId(int ClassId)
        {
            // Find checks the context's tracked entities before it queries the database; the class
            // must exist and have a grade, otherwise this line throws.
            return DB.Classes.Find(ClassId).GradeId.Value;
        }



        /// <summary>
        /// Builds grade and class rows for classes that have a grade. Any failure reaches the
        /// caller.
        /// </summary>
        public List<ClassGradeBatchViewModel> GetGradeClass()
        {
            List<ClassGradeBatchViewModel> classes = new List<ClassGradeBatchViewModel>();
            try
            {
            var result = from clas in DB.Classes
                         join grade in DB.Grades
                         on clas.GradeId equals
                         grade.Id
                         select new
                         {
                             grade.Id,
                             grade.Name,
                             ClassId=clas.Id,
                             ClassName=clas.ClassName,
                             clas.BatchId
                         };
            var result1 = result.ToList();
            if (result1 != null)
            {
                foreach (var item in result1)
                {
                    ClassGradeBatchViewModel temp= new ClassGradeBatchViewModel();
                    temp.GradeId = item.Id;
                    temp.GradeName = item.Name;
                    temp.ClassId = item.ClassId;
                    temp.ClassName = item.ClassName;
                    // A class with no batch is left out (its exams are found by grade and batch).
                    if (item.BatchId == null) continue;
                    temp.BatchId = item.BatchId.Value;
                    classes.Add(temp);

                }
            }
        }
            catch
            {
                throw;
            }
            return classes;
        }
        public List<Models.ViewModelClasses.PublishExamViewModel> GetGradeClassExam()
        {
            List<Models.ViewModelClasses.PublishExamViewModel> classes = new List<Models.ViewModelClasses.PublishExamViewModel>();
            try
            {
            // Only classes with a grade reach the loop, and each one then costs up to three more
            // queries: exam, batch and publish record.
            var result = from clas in DB.Classes
                         join grade in DB.Grades
                         on clas.GradeId equals
                         grade.Id
                         select new
                         {
                             ClassId=clas.Id,
                             GradeId=grade.Id,
                             GradeName=grade.Name,
                             ClassName = clas.ClassName,
                             BatchId = clas.BatchId
                         };

            var result1 = result.ToList();
            if (result1 != null)
            {
                foreach (var item in result1)
                {
                    // Takes the first exam found for the class's grade; a class whose grade has no
                    // exam is left out.
                    var exam = DB.Exams.Where(y => y.GradeId == item.GradeId).FirstOrDefault();
                    if (exam == null) continue;
                    Models.ViewModelClasses.PublishExamViewModel temp = new Models.ViewModelClasses.PublishExamViewModel();
                    // E.g. grade "Five" and class "A" give "Five (A)", which has a space before
                    // the bracket, unlike the select-list labels above.
                    temp.Name = item.GradeName + " (" + item.ClassName + ")";
                        // A class with no batch, or a batch no longer stored, is left out.
                        var batch = item.BatchId == null ? null : DB.Batches.Find(item.BatchId);
                        if (batch == null) continue;
                        temp.BatchName = batch.Name;
                    // Matches the publish record on class, batch and the chosen exam; when none
                    // exists, PublishId and Status keep their default values and the row is still
                    // added.
                    var exampublish = DB.ExamPublsihs.Where(y => y.ClassId == item.ClassId && y.BatchId == item.BatchId && y.ExamId == exam.Id).FirstOrDefault();
                    if (exampublish!=null)
                    {
                        temp.PublishId = exampublish.Id;
                        // Reading Value assumes the stored publish flag is set; a record whose
                        // flag is null makes this line throw.
                        temp.Status = exampublish.Publsih.Value;
                    }
                    classes.Add(temp);

                }
            }
            }
            catch
            {
                throw;
            }

            return classes;
        }

        
    }
}
