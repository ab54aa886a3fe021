/*
 * Runs the report card setup wizard, marks entry and result lookups for the admin area. The wizard
 * keeps its place in Session. ExamId and EGradeId, set by EditExam, are read by every later step:
 * format card, headings, subject groups with weightage, and preview. Reaching a step without them
 * fails when the missing entry is unboxed. Marks entry stores the chosen class, grade, subject and
 * exam as MClassId, MGradeId, MSubjectId and MExamId, so its pages can redirect without route
 * values. Result pages load the first grade's lists up front and serve JSON for the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;
using SchoolManagementSystem.Models.ViewModelClasses;
using System.Collections;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        [HttpPost]
        public ActionResult FormatCard(ICollection<MarksFormat> ct)
        {
            // Nothing is saved when the posted format rows fail to bind.
            if (ct != null)
            {
                foreach (MarksFormat format in ct)
                {
                    // Each format row is tied to the exam held in Session before saving, and a
                    // missing ExamId throws on unboxing.
                    format.ExamId = (int)Session["ExamId"];
                    marksFormatDB.AddMarkFormat(format);
                }
            }
            // The next wizard step is the headings form.
            return RedirectToAction("EditHeadings");
        }






        public ActionResult EditHeadings()
        {
            return View();
        }


        [HttpPost]
        public ActionResult EditHeadings(Heading head)
        {
            // The exam comes from Session, not from the form.
            head.ExamId = (int)Session["ExamId"];
            // A checkbox posts a value only when ticked, so each key that is present sets its flag
            // to 1. An unticked box leaves the value the binder set.
            if (Request["TermworkStatus"] != null)
            {
                head.TermworkStatus = 1;
            }
            if (Request["TermworkTotalStatus"] != null)
            {
                head.TermworkTotalStatus = 1;
            }
            if (Request["GradeStatus"] != null)
            {
                head.GradeStatus = 1;
            }
            if (Request["CreditHoursStatus"] != null)
            {
                head.CreditHoursStatus = 1;
            }
            if (Request["ExamsStatus"] != null)
            {
                head.ExamsStatus = 1;
            }
            if (Request["ExamsTotalStatus"] != null)
            {
                head.ExamsTotalStatus = 1;
            }
            if (Request["QuarterTotalStatus"] != null)
            {
                head.QuarterTotalStatus = 1;
            }
            if (Request["QuarterPercentageStatus"] != null)
            {
                head.QuarterPercentageStatus = 1;
            }
            if (Request["EvaluationStatus"] != null)
            {
                head.EvaluationStatus = 1;
            }
            // Adds new headings. ChangeEditHeadings uses EditHeadings on headingsDB for headings
            // that already exist.
            headingsDB.AddHeadings(head);
            return RedirectToAction("GroupSubjects");
        }

        public ActionResult GroupSubjects()
        {
            // The exam's groups and grouped subjects, plus all subjects of the grade in EGradeId,
            // are combined into one GroupViewModel.
            List<ExamGroupSubject> eg = examGroupSubjectDB.GetExamGroupSubject((int)Session["ExamId"]);
            List<Subject> subject = gradeSubjectDB.GetSubjectByGradeId((int)Session["EGradeId"]);
            List<GroupSubject> gs = examGroupSubjectDB.GetGroupSubject((int)Session["ExamId"]);
            GroupViewModel gvm = new GroupViewModel(subject, gs,eg);
            return View(gvm);
        }

        [HttpPost]
        public ActionResult GroupSubjects(int length)
        {
            // SubjectList holds the chosen subject ids joined by commas. For example, "3,7"
            // becomes [3, 7], and a non-numeric entry makes Convert.ToInt32 throw.
            string subjectList = Request.Form["SubjectList"];
            if (subjectList != null)
            {
                string[] array = subjectList.Split(',');
                List<int> subjectIds = new List<int>();
                for (int i = 0; i < array.Length; i++)
                {
                    subjectIds.Add(Convert.ToInt32(array[i]));
                }
                // The ids reach the next page through Session, and AddWeightage reads them once.
                Session["SubjectList"] = subjectIds;
            }
            // Redirects even when no subject was chosen, and AddWeightage then renders a null
            // model.
            return RedirectToAction("AddWeightage");
        }

        public ActionResult AddWeightage()
        {
            List<Subject> subjects =null;
            if (Session["SubjectList"] != null)
            {
                subjects = subjectDB.SearchSubjectsById((List<int>)Session["SubjectList"]);
                // SubjectList is cleared after use, so reloading the page renders with a null
                // model.
                Session["SubjectList"] = null;
            }
            return View(subjects);
        }
        [HttpPost]
        public ActionResult AddWeightage(ICollection<SubjectCheckViewModel> ct,string GroupName)
        {

            // A list that fails to bind returns to the grouping page without saving.
            if (ct == null)
                return RedirectToAction("GroupSubjects");
            ExamGroupSubject eg = new ExamGroupSubject();
            eg.Name = GroupName;
            // New groups belong to the exam held in Session.
            eg.ExamId = (int)Session["ExamId"];
            string biggerName = "";
            // BigName joins subject names with dashes and adds none after the last one. count
            // starts at 1, so a dash is added only while count is below ct.Count. For example,
            // Math, Physics and Chem give "Math-Physics-Chem", and a single subject gives just its
            // name.
            int count=1;
            foreach (SubjectCheckViewModel subject in ct)
            {
                biggerName += subject.Name;
                if (count < ct.Count)
                {
                    biggerName += "-";
                }
                count++;
            }
            eg.BigName = biggerName;
            // Both the group and the posted subject rows are handed to AddGroup.
            examGroupSubjectDB.AddGroup(eg,ct);
            return RedirectToAction("GroupSubjects");
        }

        public ActionResult DeleteGroup(string Id)
        {
            // Id arrives as text from the link, and the user returns to the grouping page
            // afterwards.
            examGroupSubjectDB.DeleteGroup(Convert.ToInt32(Id));
            return RedirectToAction("GroupSubjects");
        }

        public ActionResult EditGroup(string Id)
        {
            // Loads the group's subject rows for the edit form.
            List<GroupSubjectViewModel> cur = examGroupSubjectDB.GetGroupById(Convert.ToInt32(Id));
            return View(cur);
        }

        [HttpPost]
        public ActionResult EditGroup(ICollection<SubjectCheckViewModel> ct,string GroupName,string GroupId)
        {
            if (ct == null)
                return RedirectToAction("GroupSubjects");
            ExamGroupSubject eg = new ExamGroupSubject();
            // Keeps the group's id from the form and rebuilds BigName the same way as
            // AddWeightage. ExamId is not set on this object.
            eg.Id =Convert.ToInt32(GroupId);
            eg.Name = GroupName;
            string biggerName = "";
            int count = 1;
            foreach (SubjectCheckViewModel subject in ct)
            {
                biggerName += subject.Name;
                if (count < ct.Count)
                {
                    biggerName += "-";
                }
                count++;
            }
            eg.BigName = biggerName;
            examGroupSubjectDB.EditGroup(eg,ct);
            return RedirectToAction("GroupSubjects");
        }

        public ActionResult PreviewResultCard()
        {
            // Fills the shared marksHeadingViewModel field from three sources: the exam's
            // headings, its marks format, and the subjects of EGradeId. Both Session keys must be
            // set.
            marksHeadingViewModel.Set(headingsDB.GetHeading((int)Session["ExamId"]), marksFormatDB.GetMarksFormat((int)Session["ExamId"]), gradeSubjectDB.GetSubjectByGradeId((int)Session["EGradeId"]));
            return View(marksHeadingViewModel);
        }



        public ActionResult EditReportCard()
        {
            
            // Lists all exams so one can be chosen for editing.
            return View(examDB.GetAllExams());
        }

        public ActionResult EditExam(string Id)
        {
            ViewBag.ListGrade = gradeDB.GetAllGrades();
            ViewBag.ListBatch = batchDB.GetAllBatches();
            Exam curexam = examDB.GetExamById(Convert.ToInt32(Id));
            return View(curexam);
        }

        [HttpPost]
        public ActionResult EditExam(Exam exam)
        {
            // After saving, the exam's grade name, grade id, exam id and exam name go into
            // Session. Every later wizard step depends on ExamId and EGradeId set here.
            examDB.UpdateExam(exam);
            Session["EGrade"] = gradeDB.GetGradeById(exam.GradeId).Name;
            Session["EGradeId"] = exam.GradeId;
            Session["ExamId"] = exam.Id;
            Session["EQuarter"] = exam.Name;
            // The edit path continues at EditFormatCard.
            return RedirectToAction("EditFormatCard");
        }

        public ActionResult EditFormatCard()
        {
            // ExamId is also handed to the view, and the format rows come from the same Session
            // exam.
            ViewBag.ExamId = (int)Session["ExamId"];
            List<MarksFormat> marksformat = marksFormatDB.GetMarksFormat((int)Session["ExamId"]);
            return View(marksformat);
        }

        [HttpPost]
        public ActionResult EditFormatCard(ICollection<MarksFormat> ct) 
        {
            // Only Id, Name, TotalMarks, PassingP, Type and ExamId are copied from each posted
            // row. Any other bound property is dropped before EditMarksFormat.
            List<MarksFormat> marks = new List<MarksFormat>();
            if (ct != null)
            {
                foreach (MarksFormat posted in ct)
                {
                    MarksFormat format=new MarksFormat();
                    format.Id=posted.Id;
                    format.Name=posted.Name;
                    format.TotalMarks=posted.TotalMarks;
                    format.PassingP=posted.PassingP;
                    format.Type=posted.Type;
                    format.ExamId = posted.ExamId;
                    marks.Add(format);
                }
                marksFormatDB.EditMarksFormat(marks);
            }
            // Continues to ChangeEditHeadings even when nothing was posted.
            return RedirectToAction("ChangeEditHeadings");
        }

        public ActionResult ChangeEditHeadings()
        {
            int examId = (int)Session["ExamId"];
            // Loads the saved headings so the form starts with their current values.
            Heading head = headingsDB.GetHeading(examId);
            return View(head);
        }

        [HttpPost]
        public ActionResult ChangeEditHeadings(Heading head)
        {
            // Same checkbox rule as EditHeadings, but the result updates the existing headings.
            head.ExamId = (int)Session["ExamId"];
            if (Request["TermworkStatus"] != null)
            {
                head.TermworkStatus = 1;
            }
            if (Request["TermworkTotalStatus"] != null)
            {
                head.TermworkTotalStatus = 1;
            }
            if (Request["GradeStatus"] != null)
            {
                head.GradeStatus = 1;
            }
            if (Request["CreditHoursStatus"] != null)
            {
                head.CreditHoursStatus = 1;
            }
            if (Request["ExamsStatus"] != null)
            {
                head.ExamsStatus = 1;
            }
            if (Request["ExamsTotalStatus"] != null)
            {
                head.ExamsTotalStatus = 1;
            }
            if (Request["QuarterTotalStatus"] != null)
            {
                head.QuarterTotalStatus = 1;
            }
            if (Request["QuarterPercentageStatus"] != null)
            {
                head.QuarterPercentageStatus = 1;
            }
            if (Request["EvaluationStatus"] != null)
            {
                head.EvaluationStatus = 1;
            }
            headingsDB.EditHeadings(head);
            return RedirectToAction("GroupSubjects");
        }

        public ActionResult MarksSelectClass()
        {
            // Lists classes with their grade and batch for choosing where to enter marks.
            List<ClassGradeBatchViewModel> cgb = classDB.GetClassToSelect();
            return View(cgb);
        }

        public ActionResult SelectSubjectAndExam(string ClassId,string GradeId)
        {
            // When reached by redirect without query values, the class and grade fall back to
            // Session. With neither available, Convert.ToInt32(null) gives 0.
            if (ClassId == null && Session["MClassId"] != null)
            {
                ClassId = ((int)Session["MClassId"]).ToString();
            }
            if (GradeId == null && Session["MGradeId"] != null)
            {
                GradeId = ((int)Session["MGradeId"]).ToString();
            }
            List<Subject> subjects = gradeSubjectDB.GetSubjectByGradeId(Convert.ToInt32(GradeId));
            List<Exam> exams = examDB.GetExamByGradeId(Convert.ToInt32(GradeId));
            SubjectExamViewModel see = new SubjectExamViewModel(subjects, exams);
            // Stored back so the POST MarksSelectExam can return here without route values.
            Session["MClassId"] = Convert.ToInt32(ClassId);
            Session["MGradeId"] = Convert.ToInt32(GradeId);
            return View(see);
        }


       public ActionResult SelectSubjectAndExam1(string Subjects, string Exams)
        {
            // Subjects and Exams are single ids from the selection form, stored in Session for
            // MarksSelectExam.
            Session["MSubjectId"] = Convert.ToInt32(Subjects);
            Session["MExamId"] = Convert.ToInt32(Exams);
            return RedirectToAction("MarksSelectExam");
        }


       public ActionResult MarksSelectExam()
       {
           // All four Session ids must be set, and each record is loaded only to build the title.
           string subjectname=subjectDB.GetSubjectById((int)Session["MSubjectId"]).Name;
           string examName = examDB.GetExamById((int)Session["MExamId"]).Name;
           string className = classDB.GetClassById((int)Session["MClassId"]).ClassName;
           string gradeName = gradeDB.GetGradeById((int)Session["MGradeId"]).Name;
           ViewBag.MSubjectId = (int)Session["MSubjectId"];
           if (subjectname != null && examName != null && className != null && gradeName != null)
           {
               // The title reads grade(class)-exam-subject, for example "Grade 5(A)-Midterm-Math".
               // It is empty when any name is null.
               ViewBag.PageTitle = gradeName + "(" + className + ")" + "-" + examName + "-" + subjectname;
           }
           else
           {
               ViewBag.PageTitle ="";
           }
           // Columns come from the exam's marks format and rows from the class's students.
           List<MarksFormat> marksFormat=marksFormatDB.GetMarksFormatByExamId((int)Session["MExamId"]);
           List<Student> students = studentDB.GetAllStudentsByClassId((int)Session["MClassId"]);
           StudentExamViewModel mvm = new StudentExamViewModel(marksFormat, students);
           return View(mvm);
       }


       [HttpPost]
       public ActionResult MarksSelectExam(ICollection<StudentMark> ct)
       {
           // An unbound list returns to subject selection, which then falls back to the Session
           // class and grade.
           if (ct == null)
               return RedirectToAction("SelectSubjectAndExam");
           List<StudentMark> marks = new List<StudentMark>();
           foreach (StudentMark m in ct)
           {
               StudentMark mark = new StudentMark();
               mark.StudentId = m.StudentId;
               mark.SubjectId = m.SubjectId;
               // Blank marks are saved as 0.
               mark.Marks = m.Marks==null? 0:m.Marks;
               mark.MarkFormatId = m.MarkFormatId;
               mark.ClassId = m.ClassId;
               marks.Add(mark);
           }
           // Only the listed fields are copied, and the whole list is saved in one call.
           studentMarksDB.AddMarksByList(marks);
           return RedirectToAction("SelectSubjectAndExam");
       }



       public ActionResult ViewSubjectResult()
       {
           List<ClassGradeBatchViewModel> cgb = classDB.GetGradeClass();
           // Subjects and exams are preloaded for the first class's grade. An empty class list
           // uses grade 0.
           ViewBag.subjectList = gradeSubjectDB.GetSubjectByGradeId(cgb.Count > 0 ? cgb[0].GradeId : 0);
           ViewBag.examList = examDB.GetExamByGradeId(cgb.Count > 0 ? cgb[0].GradeId : 0);
           return View(cgb);
       }


       public JsonResult GetSubjectList(int ClassId)
       {
           // The class's grade decides which subjects are returned.
           int gradeId = classDB.GetGradeId(ClassId);
           var subjects = gradeSubjectDB.GetSubjectByGrade(gradeId);
           // AllowGet is needed because MVC refuses to return JSON to GET requests by default.
           return Json(subjects, JsonRequestBehavior.AllowGet);
       }

       public JsonResult GetExamList(int ClassId)
       {
           int gradeId = classDB.GetGradeId(ClassId);
           // Exams are filtered by both grade and batch. BatchId is nullable, and .Value throws
           // when the class has no batch.
           int batchId = classDB.GetClassById(ClassId).BatchId.Value;
           var exams = examDB.GetExamByGradeBatchId(gradeId,batchId);
           return Json(exams,JsonRequestBehavior.AllowGet);
       }

       public JsonResult GetStudentMarksBySE(int ClassId, int SubjectId, int ExamId)
       {
           var sm = studentMarksDB.GetMarks(ClassId,SubjectId,ExamId);
           List<MarksFormat> marksFormat = marksFormatDB.GetMarksFormatByExamId(ExamId);
           List<string> headingNames = new List<string>();
           // Heading names keep the order of the marks format rows and go out alongside the marks
           // in StudentFormatViewModel.
           for (int i = 0; i < marksFormat.Count; i++)
           {
               headingNames.Add(marksFormat[i].Name);
           }
           StudentFormatViewModel sfm = new StudentFormatViewModel(sm, headingNames);
           return Json(sfm, JsonRequestBehavior.AllowGet);
       }

       public ActionResult ClassResult()
       {
           List<ClassGradeBatchViewModel> cgb = classDB.GetGradeClass();
           // The exam list is preloaded for the first class's grade, or grade 0 when there are no
           // classes.
           ViewBag.examList = examDB.GetExamByGradeId(cgb.Count > 0 ? cgb[0].GradeId : 0);
           return View(cgb);
       }

       public JsonResult GetStudentMarksClass(int ClassId,int ExamId)
       {
           // Returns all marks of one class in one exam as JSON.
           var sm = studentMarksDB.GetMarksByClass(ClassId,ExamId);
           return Json(sm, JsonRequestBehavior.AllowGet);
       }

       public ActionResult PublishResult()
       {
           // Supplies the grade, class and exam rows for the publishing page, which the publish
           // POST actions return to.
           List<PublishExamViewModel> pe = classDB.GetGradeClassExam();
           return View(pe);
       }

    }
}
