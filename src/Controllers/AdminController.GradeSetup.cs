/*
 * A step-by-step admin flow for setting up a grade. It saves the grade's subjects and their
 * lectures per week, then adds a class, assigns a teacher to each subject, and places students in
 * that class. Each step's action redirects to the next one, in this order: AddSubjectsInGrade2,
 * AddClassInGrade, AddClassInGrade2, AssignSubjectsToTeacher, AssignSubjectsToTeacher2,
 * AddStudentsInClass, AddStudentsInClass2. The grade and class ids pass between steps through
 * route values and one-request TempData entries, and Session "gradeId" and "classId" hold them for
 * the later steps.
 */
using SchoolManagementSystem.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// The grade is looked up by the posted "gradeName" field, not taken from the posted rows.
        /// </summary>
        [HttpPost]
        public ActionResult AddSubjectsInGrade2(ICollection<GradeSubject> gs)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            string gradeName = null;
            // Stays -1 if the lookup throws; any failure returns to the subjects page with an error.
            int gradeId = -1;
            try
            {
                gradeName = Request["gradeName"];
                gradeId = gradeDB.GetGradeIdByName(gradeName);
                List<GradeSubject> gsList = new List<GradeSubject>();
                foreach (GradeSubject grsub in gs)
                {
                    // Rows with a null SubjectId are dropped. Each kept row takes the looked-up
                    // gradeId and its own LecsPerWeek.
                    if (grsub.SubjectId != null)
                    {
                        gsList.Add(new GradeSubject { GradeId = gradeId, SubjectId = grsub.SubjectId, LecsPerWeek = grsub.LecsPerWeek });
                    }
                }
                gradeSubjectDB.AddNewSubjects(gsList);
            }
            catch (Exception)
            {
                TempData["Error"] = "Subjects not saved";
                return RedirectToAction("AddSubjectsInGrade", new { gradeName, gradeId });
            }
            ViewData["gradeId"] = gradeId;
            // AssignSubjectsToTeacher2 reads this Session value later to build its redirect to
            // AddStudentsInClass.
            Session["gradeId"] = gradeId;
            return RedirectToAction("AddClassInGrade", new { gradeName, gradeId });
        }

        public ActionResult EditSubjectsInGrade(int GradeId)
        {
            return View();
        }
        /// <summary>
        /// gradeId arrives as a route string; Convert.ToInt32 turns a null string into 0.
        /// </summary>
        public ActionResult AddClassInGrade(string gradeName, string gradeId)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            try
            {
                ViewBag.gradeName = gradeName;
                ViewBag.gradeId = gradeId;
                Session["gradeId"] = Convert.ToInt32(gradeId);
                ViewBag.batchList = batchDB.GetBatchSelectList();
            }
            catch (Exception)
            {
            }
            // This TempData entry lasts into the next request, where AddClassInGrade2 reads it
            // when the class form is posted.
            TempData["GradeId"] = Convert.ToInt32(gradeId);
            return View();
        }
        public ActionResult AddClassInGrade2(Class class1)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            classDB.AddNewClass(class1);
            int gradeId = (int)TempData["GradeId"];   //Retained for AssignSubjectsToTeacher
            // The id is stored again under a new key because reading "GradeId" uses up that entry.
            TempData["GradeId1"] = gradeId;
            return RedirectToAction("AssignSubjectsToTeacher",new { classId = class1.Id });
        }



        public ActionResult AssignSubjectsToTeacher(int ClassId)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            // When this request was not reached straight from AddClassInGrade2 the key is absent,
            // and the grade is the class's own.
            int gradeId = TempData["GradeId1"] != null ? (int)TempData["GradeId1"] : classDB.GetGradeId(ClassId);
            ViewBag.ClassId = ClassId;
            ViewBag.TeachersSelectList = employeeDB.GetTeachersSelectList();
            // Only subjects linked to the resolved grade are offered for teacher assignment.
            ViewBag.SubjectsSelectList = subjectDB.GetSubjectsSelectListByGrade(gradeId);
            return View();
        }
        public ActionResult AssignSubjectsToTeacher2(ICollection<ClassSubjectTeacher> ct)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            List<ClassSubjectTeacher> cl = new List<ClassSubjectTeacher>();
            // The class comes from the form's ClassId field, so every saved row gets that class
            // whatever the posted rows hold.
            int ClassId=Convert.ToInt32(Request["ClassId"]);
            foreach(var c in ct)
            {
                // Rows with no teacher chosen are skipped, so those subjects get no assignment.
                if (c.TeacherId != null)
                {
                    cl.Add(new ClassSubjectTeacher { ClassId = ClassId, SubjectId = c.SubjectId, TeacherId = c.TeacherId });
                }
            }
            classSubjectTeacherDB.AddClassSubjectTeacherFromList(cl);
            // The gradeId in Session was set by AddClassInGrade or AddSubjectsInGrade2; if it is
            // missing, Convert.ToInt32 gives 0.
            return RedirectToAction("AddStudentsInClass", new { gradeId= Convert.ToInt32(Session["gradeId"]), classId=ClassId });
        }




        public ActionResult AddStudentsInClass(int gradeId, int classId)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            // AddStudentsInClass2 takes no parameters and depends on these Session values.
            Session["classId"] = classId;
            Session["gradeId"] = gradeId;
            ViewBag.classId = classId;
            ViewBag.gradeId = gradeId;
            List<Student> studentList = subjectDB.GetStudentListInClassGrade(gradeId, classId);
            return View(studentList);
        }
        [HttpPost]
        public ActionResult AddStudentsInClass2()
        {
            // "addedStudents" is a comma-separated id list. For example, "4,9,12" becomes [4, 9,
            // 12], and all three students move to the class in Session.
            var studentsId = Request.Form["addedStudents"];
            if (studentsId != null)
            {
                string[] arr = studentsId.Split(',');
                List<int> list = new List<int>();
                for (int i = 0; i < arr.Length; i++)
                {
                    list.Add(Convert.ToInt32(arr[i]));
                }
                int classId = (int)Session["classId"];
                studentDB.UpdateStudentClassById(list, classId);
                return RedirectToAction("Index");
            }
            // If no students were posted, the same student page is shown again using the Session
            // ids.
            int gradeId = (int)Session["gradeId"];
            return RedirectToAction("AddStudentsInClass", new { gradeId = gradeId, classId = (int)Session["classId"] });
        }


        public ActionResult AddNewClass()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            // This fills the grade dropdown that the new class form is chosen against.
            ViewBag.gradeList = gradeDB.GetGradeSelectList();
            return View();
        }
    }
}
