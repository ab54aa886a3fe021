/*
 * Admin actions for publishing exam results, grade fee breakdowns, student fee submission and
 * reports, and marking and viewing class attendance. The publishing actions are
 * anti-forgery-checked POSTs that change exam publish state and return to PublishResult. Fee
 * breakdowns are saved per grade and then copied to every student in that grade. A student's full
 * fee is found by search and updated with a due date. Class attendance marking picks a class and
 * date, refuses future dates, and switches to editing when the day is already recorded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SchoolManagementSystem.Models;
using System.Web.UI;
using System.Net.Mail;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        //Controler For Student admin Dashboard Action Methods


        #region Exam Management

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ChangeExamStatus(string Id)
        {
            // Id comes from the form as a string. Convert.ToInt32 gives 0 for null and throws on
            // non-numeric text.
            examDB.UpdatePublish(Convert.ToInt32(Id));
            return RedirectToAction("PublishResult");
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult PublishAllExams()
        {
            // 1 is passed to set every exam as published, and UnpublishAllExams below passes 0.
            examDB.UpdatePublishAll(1);
            return RedirectToAction("PublishResult");
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UnpublishAllExams()
        {
            examDB.UpdatePublishAll(0);
            return RedirectToAction("PublishResult");
        }

        #region Marks Management
        public ActionResult EnterMarksExam(string Work, string Date)
        {

            return View();
        }


        #endregion

        #endregion

        #region GradeFeeDetail
        public ActionResult AddFeeBreakDownsInGrade()
        {
            // The grade list feeds the breakdown form, and Error or Message come from the POST
            // redirect.
            ViewBag.gradeList = gradeDB.GetAllGradesSelectList();

            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult AddFeeBreakDownsInGrade(ICollection<GradeFee> gradeFeeList)
        {
            // The breakdown rows bind as a collection. Both a valid model state and a non-null
            // collection are needed before anything is saved.
            if (ModelState.IsValid)
            {
                if (gradeFeeList != null)
                {
                    // The fee rows are saved first, and the list this returns is what the
                    // per-student entries are built from, so these two calls must stay in this
                    // order.
                    List<GradeFee> gfList = gradeFeeDB.AddNewGradeFeeByList(gradeFeeList);
                    new StudentGradeFeeDB().AddEntryForEveryStudentInGrade(gfList);
                    // Success redirects without setting Message, so a notice appears only on
                    // failure.
                    return RedirectToAction("AddFeeBreakDownsInGrade");
                }
            }
            TempData["Error"] = "Unable to Add Fee Breakdown. Wrong Input";
            return RedirectToAction("AddFeeBreakDownsInGrade");
        }

        public ActionResult ListAllFeeBreakDownInGrade2(string Id)
        {
            ViewBag.gradeList = gradeDB.GetAllGradesSelectList();
            // The grade id arrives as text and is converted. The grade list is supplied again
            // alongside the breakdowns.
            List<GradeFee> gfList = gradeFeeDB.GetAllFeeBreakDownsInGrade(Convert.ToInt32(Id));
            return View(gfList);
        }

        #endregion

        #region StudentFee
        public ActionResult SelectGradeForFeeBreakDownInGrade()
        {
            ViewBag.gradeList = gradeDB.GetAllGradesSelectList();
            return View();
        }

        public ActionResult SubmitStudentFee()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];

            return View();
        }

        
        [HttpPost]
        public ActionResult SearchStudent(Student student)
        {
            CommonDB cDB = new CommonDB();

            // CommonDB builds the student's whole fee structure from the bound search fields. Null
            // means no student matched.
            StudentCompleteFeeStructureViewModel studCompFeeVM = cDB.GetStudentCompleteFee(student);
            if (studCompFeeVM == null)
            {
                TempData["Error"] = "Unable to find Student Specified";
                return RedirectToAction("SubmitStudentFee");
            }
            return View("StudentCompleteFee", studCompFeeVM);
        }

        [HttpPost]
        public ActionResult SubmitStudentComplete(StudentCompleteFeeStructureViewModel obj)
        {
            // The due date is a separate form field, not part of the view model, and without it
            // nothing is saved.
            if (obj != null && !string.IsNullOrEmpty(Request["DueDate"]))
            {
                // A non-empty DueDate that DateTime.Parse cannot read throws here.
                DateTime dueDate = DateTime.Parse(Request["DueDate"]);
                CommonDB cDB = new CommonDB();
                cDB.UpdateStudentCompleteFee(obj, dueDate);
                TempData["Message"] = "Fee Submitted";
            }
            else
                TempData["Error"] = "Error in Fee Submition";
            // Both outcomes return to the search page with a TempData notice.
            return RedirectToAction("SubmitStudentFee");
        }

        public ActionResult ShowAllStudentsFee()
        {

            List<StudentInvoiceViewModel> stList = new StudentInvoiceViewModel().GetAllStudentsInvoice();


            return View(stList);
        }

        public ActionResult ShowAllDefaulters()
        {
            List<StudentInvoiceViewModel> stList = new StudentInvoiceViewModel().GetAllFeeDefaulters();
            return View(stList);
        }

        #endregion



        #region Attendence
        //Mark attendence
        public ActionResult MarkAttendenceSelectDateClass()
        {
            // Both the class list and the grade list are supplied to the picker.
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            ViewBag.classList = classDB.GetAllClassSelectListItems();
            ViewBag.GradeList = gradeDB.GetAllGradesSelectList();
            return View();
        }
        [HttpPost]
        public ActionResult MarkAttendenceSelectDateClass2()
        {
            // The -1 is overwritten whenever both fields are present. Otherwise the method ends on
            // the error redirect.
            int classId = -1;
            if (!string.IsNullOrEmpty(Request["ClassId"]) && !string.IsNullOrEmpty(Request["Date"]))
            {
                classId = Convert.ToInt32(Request["ClassId"]);
                DateTime dt = DateTime.Parse(Request["Date"]);
                // Future dates are refused. Today passes because DateTime.Now.Date is midnight
                // today.
                if (dt > DateTime.Now.Date)
                {
                    TempData["Error"] = "You can't mark future attendence";
                    return RedirectToAction("MarkAttendenceSelectDateClass");
                }
                ViewBag.Date = dt;
                ViewBag.ClassId = classId;
                // An already-marked class and date opens the EditAttendence view with the stored
                // values, not a blank list.
                if (new StudentAttendenceDB().IsAlreadyMarked(classId, dt))
                    return View("EditAttendence", new AttendenceViewModel().GetMarkedAttendence(classId, dt));
                // Builds a fresh list of the class's students for this date.
                List<AttendenceViewModel>  al = new AttendenceViewModel().GetAttendanceViewModelByClassId(classId, dt);
                return View("MarkAttendence", al);
            }
            TempData["Error"] = "Wrong Class Or Date Provided";
            return RedirectToAction("MarkAttendenceSelectDateClass");
        }

        [HttpPost]
        public ActionResult MarkAttendence(ICollection<AttendenceViewModel> attendList)
        {
            // With no Present or Late value, nothing is written and a Message, not an Error, is
            // shown.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendece marked";
                return RedirectToAction("MarkAttendenceSelectDateClass");
            }
            // ClassId and Date must come back from the posted form, because the ViewBag values set
            // when the list was shown do not last between requests.
            int classId  = Convert.ToInt32(Request["ClassId"]);
            DateTime dt = DateTime.Parse(Request["Date"]);
            string lateList = Request["Late"];
            string presentList = Request["Present"];
            // A missing list becomes "-1". For example, if everyone is ticked late and no one
            // present, Present is sent as "-1".
            if (lateList == null)
                lateList = "-1";
            if (presentList == null)
                presentList = "-1";
            StudentAttendenceDB sDB = new StudentAttendenceDB();
            sDB.MarkAttendence(presentList, lateList, classId, dt);
            TempData["Message"] = "Attendece marked";
            return RedirectToAction("MarkAttendenceSelectDateClass");
        }
        //View Attendance
        public ActionResult ViewAttendenceSelectDateClass()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            ViewBag.classList = classDB.GetAllClassSelectListItems();
            ViewBag.GradeList = gradeDB.GetAllGradesSelectList();
            return View();
        }

        [HttpPost]
        public ActionResult ViewAttendenceSelectDateClass2()
        {
            int classId = -1;
            if (!string.IsNullOrEmpty(Request["ClassId"]) && !string.IsNullOrEmpty(Request["Date"]))
            {
                classId = Convert.ToInt32(Request["ClassId"]);
                // Viewing also refuses future dates, using the same midnight-today comparison.
                DateTime dt = DateTime.Parse(Request["Date"]);
                if (dt > DateTime.Now.Date)
                {
                    TempData["Error"] = "You can't view future attendece";
                    return RedirectToAction("ViewAttendenceSelectDateClass");
                }
                // TempData lets the GET ViewAttendence rebuild the same list on a later request.
                TempData["ClassId"] =classId;
                TempData["Date"] = dt;

                List<AttendenceViewModel> al = new AttendenceViewModel().GetMarkedAttendence(classId, dt);
                return View("ViewAttendence", al);
            }
            TempData["Error"] = "Wrong class or Date Provided";
            return RedirectToAction("ViewAttendenceSelectDateClass");
        }

        public ActionResult ViewAttendence()
        {
            int classId = -1;
            DateTime date ;
            // Both TempData entries must be present. If either is missing, the user goes back to
            // the picker before the casts.
            if (TempData["ClassId"] == null || TempData["Date"] == null)
                return RedirectToAction("ViewAttendenceSelectDateClass");
            classId = (int) TempData["ClassId"];
            date = (DateTime) TempData["Date"];
            List<AttendenceViewModel> al = new AttendenceViewModel().GetMarkedAttendence(classId, date);
            return View(al);
        }

        #endregion
    }
}
