/*
 * Admin pages for correcting class attendance, recording student leave, and marking, viewing and
 * correcting employee attendance. Each flow starts with a GET page that copies any TempData Error
 * or Message into ViewBag. A POST then checks the chosen class or date and renders the list view
 * directly. Where a later GET must rebuild the same list, the POST leaves the class id and date in
 * TempData, which lasts only until it is read. Ticked attendance arrives in the Present and Late
 * form values and goes to the attendance DB classes, with "-1" sent for a kind that has no ticks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Entry page for editing class attendance. The class and grade select lists fill the
        /// picker, and Error or Message arrive from the redirects of the POST actions below.
        /// </summary>
        public ActionResult EditAttendenceSelectDateClass()
        {
            this.ViewBag.Error = TempData["Error"];
            this.ViewBag.Message = TempData["Message"];
            this.ViewBag.classList = classDB.GetAllClassSelectListItems();
            this.ViewBag.GradeList = gradeDB.GetAllGradesSelectList();    
            return View();
        }

        [HttpPost]
        public ActionResult EditAttendenceSelectDateClass2()
        {
            // The initial -1 is never used: an empty ClassId returns early, and otherwise it is
            // overwritten.
            int classId = -1;
            // Both fields must be non-empty. A non-numeric ClassId or an unreadable Date still
            // reaches Convert.ToInt32 or DateTime.Parse, which throw.
            if (string.IsNullOrEmpty(Request["ClassId"]) || string.IsNullOrEmpty(Request["Date"]))
            {
                TempData["Error"] = "Wrong Class or Date Selected";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            else
                classId = Convert.ToInt32(Request["ClassId"]);

            DateTime Date = DateTime.Parse(Request["Date"]);
            // DateTime.Now.Date is midnight today, so today's date is allowed and any later day is
            // sent back with an error.
            if (Date > DateTime.Now.Date)
            {
                TempData["Error"] = "You can't Edit Future Attendence";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            // TempData lets the GET EditAttendence rebuild the list on a following request, while
            // ViewBag carries the same values into the view rendered now.
            TempData["ClassId"] = classId;
            TempData["Date"] = Date;
            this.ViewBag.ClassId = classId;
            this.ViewBag.Date = Date;
            // Loads the rows already stored for this class and date, and renders the
            // EditAttendence view without a redirect.
            List<AttendenceViewModel> Att = new AttendenceViewModel().GetMarkedAttendence(classId, Date);
            return View("EditAttendence", Att);
        }
        public ActionResult EditAttendence()
        {
            // Works only with the TempData left by EditAttendenceSelectDateClass2. Once that data
            // has been read, a later request finds it gone and returns to the picker.
            if (TempData["ClassId"] == null || TempData["Date"] == null)
                return RedirectToAction("EditAttendenceSelectDateClass");
            int ClassId = (int)TempData["ClassId"];
            DateTime Date = (DateTime)TempData["Date"];
            this.ViewBag.ClassId = ClassId;
            this.ViewBag.Date = Date;
            List<AttendenceViewModel> attendList = new AttendenceViewModel().GetMarkedAttendence(ClassId, Date);
            return View(attendList);
        }
        [HttpPost]
        public ActionResult EditAttendence(ICollection<AttendenceViewModel> attendList)
        {
            // Present and Late hold the values of the ticked checkboxes, which ASP.NET joins with
            // commas when several share a name. When neither kind was ticked, nothing is saved and
            // only a Message is set.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendece marked";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            else
            {
                // ClassId and Date are read from the posted form, not from TempData, so the
                // submitting form has to carry them.
                int ClassId = Convert.ToInt32(Request["ClassId"]);
                DateTime date = DateTime.Parse(Request["Date"]);
                string Present = Request["Present"];
                string Late = Request["Late"];
                // A missing list becomes "-1" so the DB call always gets a non-null string. For
                // example, with only Late ticked, Present is sent as "-1".
                if (Late == null)
                    Late = "-1";
                if (Present == null)
                    Present = "-1";
                new StudentAttendenceDB().EditAttendence(Present, Late, ClassId, date);
                TempData["Message"] = "Attendece marked";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
        }

        /// <summary>
        /// Start of student leave entry: a search form, then ShowStudentToGrantLeave, then the POST
        /// GrantStudentLeave below.
        /// </summary>
        public ActionResult GrantStudentLeave()
        {
            this.ViewBag.Error = TempData["Error"];
            this.ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult SearchStudentForLeave(Student student)
        {
            // The search result replaces the bound search fields. Null means no match and sends
            // the user back with an error.
            student = studentDB.SearchStudent(student);
            if(student == null)
            {
                this.TempData["Error"] = "Unable to find Student";
                return RedirectToAction("GrantStudentLeave");
            }
            // Only the id is passed on, so the next page loads the student again from the
            // database.
            return RedirectToAction("ShowStudentToGrantLeave", new { studentId = student.Id });
        }
        public ActionResult ShowStudentToGrantLeave(int studentId)
        {
            Student student = studentDB.GetStudentById(studentId);
            this.ViewBag.ClassId = student.ClassId;
            return View(student);
        }
        [HttpPost]
        public ActionResult GrantStudentLeave(StudentLeave leave)
        {
            // The leave is saved only after model validation. The notice says it awaits approval,
            // which ApproveStudentLeaveRequest and RejectStudentLeaveRequest act on.
            if (ModelState.IsValid)
            {
                new StudentLeavesDB().GrantStudentLeave(leave);
                TempData["Message"] = "Leave Uploaded for approval";
                return RedirectToAction("GrantStudentLeave");
            }
            else
            {
                TempData["Error"] = "Partial or Wrong Data Provided";
                // On invalid input the form is shown again for the same student, using the
                // StudentId that did bind.
                return RedirectToAction("ShowStudentToGrantLeave", new { studentId = leave.StudentId });
            }
        }

        public ActionResult MarkEmpAttendenceSelectDateClass()
        {
            this.ViewBag.Error = TempData["Error"];
            this.ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult MarkEmpAttendenceSelectDateClass2()
        {
            // Only the date is needed here, because the employee list is built from the date alone
            // with no class filter.
            if(string.IsNullOrEmpty(Request["Date"]))
            {
               TempData["Error"] = "No Date Selected";
                return RedirectToAction("MarkEmpAttendenceSelectDateClass");
            }
            else
            {
                DateTime Date = DateTime.Parse(Request["Date"]);
                if (Date > DateTime.Now.Date)
                {
                    TempData["Error"] = "You Can't mark future attendence";
                    return RedirectToAction("MarkEmpAttendenceSelectDateClass");
                }

                // Unlike class marking, there is no check for an existing record on this date
                // before the blank marking list is shown.
                var attendList = new AttendenceViewModel().GetEmployeeAttendanceViewModel(Date);
                this.ViewBag.Date = Date;
                return View("MarkEmpAttendence", attendList);
            }
        }

        [HttpPost]
        public ActionResult MarkEmpAttendence(ICollection<AttendenceViewModel> attendList)
        {
            // Same form rules as the class version: comma-joined ticked ids in Present and Late,
            // plus the Date field, with no class id.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendece marked";
                return RedirectToAction("MarkEmpAttendenceSelectDateClass");
            }
            else
            {
                DateTime date = DateTime.Parse(Request["Date"]);
                string Late = Request["Late"];
                string Present = Request["Present"];
                // Each absent list is replaced by "-1" before the DB call.
                if (Late == null)
                    Late = "-1";
                if (Present == null)
                    Present = "-1";
               
                new EmployeeAttendenceDB().MarkAttendence(Present,Late, date);
                TempData["Message"] = "Attendece marked";
                return RedirectToAction("MarkEmpAttendenceSelectDateClass");
            }
        }

        public ActionResult ViewEmpAttendenceSelectDateClass()
        {
            this.ViewBag.Error = TempData["Error"];
            this.ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult ViewEmpAttendenceSelectDateClass2()
        {
            if (string.IsNullOrEmpty(Request["Date"]))
            {
                TempData["Error"] = "No Date Selected";
                return RedirectToAction("ViewEmpAttendenceSelectDateClass");
            }
            else
            {
                // There is no future-date check here, so any date that parses can be viewed.
                DateTime Date = DateTime.Parse(Request["Date"]);
                // Kept for the GET ViewEmpAttendence, which rebuilds the same list from it.
                TempData["Date"] = Date;
                List<AttendenceViewModel> Att = new AttendenceViewModel().GetEmpMarkedAttendence(Date);
                return View("ViewEmpAttendence",Att);
            }
        }
        public ActionResult ViewEmpAttendence()
        {
            // Without the date from the preceding POST, the user is returned to the picker.
            if (TempData["Date"] == null)
                return RedirectToAction("ViewEmpAttendenceSelectDateClass");
            DateTime Date = (DateTime)TempData["Date"];
            List<AttendenceViewModel> Att = new AttendenceViewModel().GetEmpMarkedAttendence(Date);
            return View(Att);
        }

        public ActionResult EditEmpAttendenceSelectDate()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult EditEmpAttendenceSelectDateClass2()
        {
            // Only emptiness is checked. There is no future-date rule for editing employee
            // attendance.
            if(string.IsNullOrEmpty(Request["Date"]))
            {
                TempData["Error"] = "No Date Selected";
                return RedirectToAction("EditEmpAttendenceSelectDate");
            }
            DateTime Date = DateTime.Parse(Request["Date"]);
            ViewBag.Date = Date;
            // Both carry the date: ViewBag to the view rendered now, and TempData to the GET
            // EditEmpAttendence.
            TempData["Date"] = Date;
            List<AttendenceViewModel> Att = new AttendenceViewModel().GetEmpMarkedAttendence(Date);
                return View("EditEmpAttendence",Att);
        }
        public ActionResult EditEmpAttendence()
        {
            if (TempData["Date"] == null)
                return RedirectToAction("EditEmpAttendenceSelectDate");
            DateTime Date = (DateTime)TempData["Date"];
            // The date is set in ViewBag again so the re-rendered edit view gets it on this
            // request too.
            ViewBag.Date = Date;
            List<AttendenceViewModel> Att = new AttendenceViewModel().GetEmpMarkedAttendence(Date);
            return View(Att);
        }
        [HttpPost]
        public ActionResult EditEmpAttendence(ICollection<AttendenceViewModel> attendList)
        {
            // The Date comes back from the form. With no ticks nothing is saved, and a message
            // rather than an error is shown.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendence Is marked";
                return RedirectToAction("EditEmpAttendenceSelectDate");
            }
            DateTime Date = DateTime.Parse(Request["Date"]);
            string Present = Request["Present"];
            string Late = Request["Late"];
            if (Late == null)
                Late = "-1";
            if (Present == null)
                Present = "-1";
            // Both lists and the date go to EmployeeAttendenceDB.EditAttendence, with an empty
            // kind sent as "-1".
            new EmployeeAttendenceDB().EditAttendence(Present, Late, Date);
            TempData["Message"] = "Attendence Is marked";
            return RedirectToAction("EditEmpAttendenceSelectDate");
        }

    }
}
