/*
 * Serves a teacher's pages: a dashboard, attendance that is marked, viewed and edited through a
 * select-then-act flow, leave requests, and lists of a teacher's subjects or a class's students.
 * Each attendance flow starts with a GET page that picks a class and date. A POST then checks the
 * input and renders the mark, view or edit page. A further POST saves the attendance and redirects
 * to the select page. TempData carries error and success messages, and sometimes the class and
 * date, across those redirects. Session["UserId"] names the current employee, and actions that
 * need it send users to Home/Logout when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;


namespace SchoolManagementSystem.Controllers
{
    /// <summary>
    /// Both attributes apply, so a request must be authenticated and its user name must be
    /// "Academic".
    /// </summary>
    [Authorize]
    [Authorize(Users ="Academic")]
    public class TeacherController : Controller
    {
        /// <summary>
        /// These are shared by the three select pages, which fill their class and grade dropdowns
        /// from them.
        /// </summary>
        ClassDB classDB = new ClassDB();
        GradeDB gradeDB = new GradeDB();
        public ActionResult Index()
        {
            // The cast on the next line needs a value, so a missing session ends the visit here.
            if (Session["UserId"] == null)
                return RedirectToAction("Logout", "Home");
            int id = (int)Session["UserId"];
            Employee employee = new EmployeeDB().GetEmployee(id);
            // Only the exact string "Male" stores 0, and every other value stores 1.
            if(employee.Gender.CompareTo("Male")==0)
                Session["UserGender"] = 0;
            else
                Session["UserGender"] = 1;
            // The subjects are looked up by the session user's id, so the dashboard shows only
            // this teacher's subjects.
            ViewBag.TeachersSubjects = new ClassSubjectTeacherDB().GetAllTeachersSubjects(id);
            ViewBag.Teacher = employee;
            return View();
        }
        #region AttendenceStuff
        public ActionResult MarkAttendenceSelectDateClass()
        {
            // Messages left by a redirect from the POST actions surface here.
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            ViewBag.classList = classDB.GetAllClassSelectListItems();
            ViewBag.GradeList = gradeDB.GetAllGradesSelectList();
            return View();
        }
        [HttpPost]
        public ActionResult MarkAttendenceSelectDateClass2()
        {
            // The -1 is always replaced before it is used, because the empty-field check returns
            // first.
            int classId = -1;
            if (string.IsNullOrEmpty(Request["ClassId"]) || string.IsNullOrEmpty(Request["Date"])) 
            {
                TempData["Error"] = "Wrong Class Or Date Provided";
                return RedirectToAction("MarkAttendenceSelectDateClass");
            }
            classId = Convert.ToInt32(Request["ClassId"]);
            DateTime date = DateTime.Parse(Request["Date"]);
            // The date is compared with midnight today, so today is accepted. A date of tomorrow
            // is rejected.
            if(date>DateTime.Now.Date)
            {
                TempData["Error"] = "You can't mark future attendence";
                return RedirectToAction("MarkAttendenceSelectDateClass");
            }
            // An already-marked date opens the edit view with the stored records, so this path
            // never marks a date twice.
            if (new StudentAttendenceDB().IsAlreadyMarked(classId, date))
            {
                ViewBag.ClassId = classId;
                ViewBag.Date = date;
                List<AttendenceViewModel> attendList = (new AttendenceViewModel()).GetMarkedAttendence(classId, date);
                return View("EditAttendence", attendList);
            } 
            // The mark view gets the class and date here, and its form posts them back as the
            // ClassId and Date fields read by MarkAttendence.
            ViewBag.Date = date;
            ViewBag.ClassId = classId;
            List<AttendenceViewModel> attendeeList = (new AttendenceViewModel()).GetAttendanceViewModelByClassId(classId, date);
            return View("MarkAttendence", attendeeList);
        }
        //Post Action
        [HttpPost]
        public ActionResult MarkAttendence(ICollection<AttendenceViewModel> attendList)
        {
            // Present and Late are read straight from the request, and a field posted several
            // times comes back as one comma-joined string. When neither field is sent, nothing is
            // saved.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendece marked";
                return RedirectToAction("MarkAttendenceSelectDateClass");
            }
            int classId = Convert.ToInt32(Request["ClassId"]);
            DateTime date = DateTime.Parse(Request["Date"]);
            string Late = Request["Late"];
            string Present = Request["Present"];
            // "-1" replaces a missing list, so StudentAttendenceDB always receives two non-null
            // strings.
            if (Late == null)
                Late = "-1";
            if (Present == null)
                Present = "-1";
            new StudentAttendenceDB().MarkAttendence(Present, Late, classId, date);
            TempData["Message"] = "Attendece marked";
            return RedirectToAction("MarkAttendenceSelectDateClass");
        }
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
            if (string.IsNullOrEmpty(Request["ClassId"]) || string.IsNullOrEmpty(Request["Date"])) 
            {
                TempData["Error"] = "Wrong class or Date Provided";
                return RedirectToAction("ViewAttendenceSelectDateClass");
            }
            classId = Convert.ToInt32(Request["ClassId"]);
            DateTime date = DateTime.Parse(Request["Date"]);
            // Viewing follows the same date rule as marking: today and past dates only.
            if (date>DateTime.Now.Date)
            {
                TempData["Error"] = "You can't view future attendece";
                return RedirectToAction("ViewAttendenceSelectDateClass");
            }
            // These values are not read in this request, so TempData keeps them for the next one.
            // A following GET ViewAttendence can then rebuild the same list.
            TempData["ClassId"] = classId;
            TempData["Date"] = date;
            List<AttendenceViewModel> attendList = (new AttendenceViewModel()).GetMarkedAttendence(classId, date);
            return View("ViewAttendence",attendList);
        }
        public ActionResult ViewAttendence()
        {
            // Reaching this page without a prior selection sends the user back to choose a class
            // and date.
            if (TempData["ClassId"] == null || TempData["Date"] == null)
                return RedirectToAction("ViewAttendenceSelectDateClass");
            // The casts rely on SelectDateClass2 having stored an int and a DateTime.
            int classId = (int)TempData["ClassId"];
            DateTime date = (DateTime)TempData["Date"];
            List<AttendenceViewModel> attendList = (new AttendenceViewModel()).GetMarkedAttendence(classId, date);
            return View(attendList);
        }
        public ActionResult EditAttendenceSelectDateClass()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            ViewBag.classList = classDB.GetAllClassSelectListItems();
            ViewBag.GradeList = gradeDB.GetAllGradesSelectList();
            return View();
        }
        [HttpPost]
        public ActionResult EditAttendenceSelectDateClass2()
        {
            int classId = -1;
            if (string.IsNullOrEmpty(Request["ClassId"]) || string.IsNullOrEmpty(Request["Date"])) 
            {
                TempData["Error"] = "Wrong Class or Date Selected";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            classId = Convert.ToInt32(Request["ClassId"]);
            DateTime date = DateTime.Parse(Request["Date"]);
            if(date>DateTime.Now.Date)
            {
                TempData["Error"] = "You can't Edit Future Attendence";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            // TempData supplies the GET EditAttendence, and ViewBag supplies the form rendered
            // now, which posts ClassId and Date back.
            TempData["ClassId"] = classId;
            TempData["Date"] = date;
            ViewBag.ClassId = classId;
            ViewBag.Date = date;
            List<AttendenceViewModel> attendList = (new AttendenceViewModel()).GetMarkedAttendence(classId, date);
            return View("EditAttendence",attendList);
        }
        public ActionResult EditAttendence()
        {
            if (TempData["ClassId"] == null || TempData["Date"] == null)
                return RedirectToAction("EditAttendenceSelectDateClass");
            // TempData is read here, so a refresh after this request finds it empty and redirects.
            int classId = (int)TempData["ClassId"];
            DateTime date = (DateTime)TempData["Date"];
            ViewBag.ClassId = classId;
            ViewBag.Date = date;
            List<AttendenceViewModel> attendList = (new AttendenceViewModel()).GetMarkedAttendence(classId, date);
            return View(attendList);
        }
        //Post Action
        [HttpPost]
        public ActionResult EditAttendence(ICollection<AttendenceViewModel>attendList)
        {
            // The rules match MarkAttendence, but both outcomes redirect to the edit select page.
            if (Request["Present"] == null && Request["Late"] == null)
            {
                TempData["Message"] = "No Attendece marked";
                return RedirectToAction("EditAttendenceSelectDateClass");
            }
            int classId = Convert.ToInt32(Request["ClassId"]);
            DateTime date = DateTime.Parse(Request["Date"]);
            string Present = Request["Present"];
            string Late = Request["Late"];
            if(Late==null)
                Late="-1";
            if(Present == null)
                Present="-1";
            // EditAttendence on StudentAttendenceDB saves the change, while MarkAttendence is used
            // for a first entry.
            new StudentAttendenceDB().EditAttendence(Present,Late,classId,date);
            TempData["Message"] = "Attendece marked";
            return RedirectToAction("EditAttendenceSelectDateClass");
        }
        #endregion
        #region Teacher-Leaves
        //GET
        public ActionResult RequestForLeave()
        {
            if (Session["UserId"] == null)
                return RedirectToAction("Logout", "Home");
            return View();
        }
        [HttpPost]
        public ActionResult RequestForLeave(EmployeeLeave leave)
        {
            if (Session["UserId"] == null)
                return RedirectToAction("Logout", "Home");
            // EmployeeId always comes from the session, never from the form. Its ModelState entry
            // is removed so a missing or bad posted value cannot fail validation.
            leave.EmployeeId=(int)Session["UserId"];
            ModelState.Remove("EmployeeId");
            if(ModelState.IsValid)
            {
                // Valid requests are stored through GrantEmployeeLeave, and the user goes back to
                // a blank request form.
                new EmployeeLeavesDB().GrantEmployeeLeave(leave);
                TempData["Message"]="leave Granted";
                return RedirectToAction("RequestForLeave");
            }
            // Invalid data goes to Index, not back to the form, with the error in TempData.
            TempData["Error"]="Wrong or Partial Data. No leave Granted";
            return RedirectToAction("Index");
        }
        public ActionResult ShowAllLeaveRequests()
        {
            // Messages are copied before the session check, so a logout redirect still uses up the
            // TempData.
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            if (Session["UserId"] == null)
                return RedirectToAction("Logout", "Home");
            // The list covers only the leaves of the session's employee.
            var list = new EmployeesLeavesViewModelDB().GetAllEmployeesLeaves((int)Session["UserId"]);
            return View(list);
        }
        #endregion
        /// <summary>
        /// The id comes from the route, not the session, so any employee's subjects can be shown.
        /// </summary>
        public ActionResult TeachersResponsibilities( int id)
        {
            List<ClassSubjectTeacher> list = new ClassSubjectTeacherDB().GetAllTeachersSubjects(id);
            // The subject assignments are converted into the view model that the page renders.
            List<TeacherSubjectViewModel> resList = new TeacherSubjectViewModel().GetTeacherSubjectViewModel(list);
            return View(resList);
        }
        public ActionResult ViewStudentsInClass(int id)
        {
            // The id is treated as a class id, and all students in that class are listed.
            List<Student> students = new StudentDB().GetAllStudentsByClassId(id);
            return View(students);
        }
    }
}
