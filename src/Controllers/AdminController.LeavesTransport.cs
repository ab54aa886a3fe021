/*
 * Admin actions for granting employee leave, reviewing employee and student leave requests, and
 * managing buses and routes. Leave is granted in three steps: a search, a detail page reloaded by
 * id, and a validated POST. Requests are approved or rejected through a posted LeaveId with an
 * optional comment, and the bool from the leave DB class picks the wording of the notice. Bus and
 * route pages follow an add, list, edit and delete pattern, and every write redirects to a form or
 * list page.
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
        /// Search page for employee leave. Its notices come from the redirects below.
        /// </summary>
        public ActionResult GrantEmployeeLeave()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View();
        }
        [HttpPost]
        public ActionResult SearchEmployeeForLeave(Employee employee)
        {
            // Returns the matching employee or null. A match redirects by id, so the detail page
            // loads the record again.
            employee = employeeDB.SearchEmployee(employee);
            if (employee == null)
            {
                TempData["Error"] = "No Employee Found";
                return RedirectToAction("GrantEmployeeLeave");
            }
            return RedirectToAction("ShowEmployeeToGrantLeave", new { employeeId = employee.Id });
        }
        public ActionResult ShowEmployeeToGrantLeave(int employeeId)
        {
            // Loads the full employee record that the leave form is built on.
            Employee employee = employeeDB.GetEmployeeDetailById(employeeId);
            return View(employee);
        }
        [HttpPost]
        public ActionResult GrantEmployeeLeave(EmployeeLeave leave)
        {
            EmployeeLeavesDB leaveDB = new EmployeeLeavesDB();
            // The leave is written only after model validation, and the Message is set once
            // GrantEmployeeLeave returns.
            if (ModelState.IsValid)
            {
                leaveDB.GrantEmployeeLeave(leave);
                TempData["Message"] = "leave Granted";
                return RedirectToAction("GrantEmployeeLeave");
            }
            else
            {
                TempData["Error"] = "Wrong or Partial Data. No leave Granted";
                // Invalid input reopens the form for the same employee, using the EmployeeId that
                // did bind.
                return RedirectToAction("ShowEmployeeToGrantLeave", new { employeeId = leave.EmployeeId });
            }
        }
        public ActionResult ShowAllEmployeesLeaveRequests()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            // Lists every employee leave request, and shows the notices from the approve and
            // reject redirects.
            List<EmployeesLeavesViewModel> allEmployeesLeavesView = (new EmployeesLeavesViewModelDB()).GetAllEmployeesLeaves();
            return View(allEmployeesLeavesView);
        }
        [HttpPost]
        public ActionResult ApproveLeaveRequest()
        {
            // int.Parse needs LeaveId. A missing or non-numeric value throws before any change is
            // made.
            int leaveId = int.Parse(Request["LeaveId"]);
            // The form key is read as StatusDiscriptioin. Without it, the comment defaults to "No
            // commnet".
            String statusDiscription = Request["StatusDiscriptioin"];
            if (statusDiscription == null)
            {
                statusDiscription = "No commnet";
            }
            // ApproveRequest's result picks the notice. Both outcomes use Message, so a refusal is
            // not shown as an Error.
            if ((new EmployeeLeavesDB()).ApproveRequest(leaveId, statusDiscription))
            {
                TempData["Message"] = "Leave Granted";
            }
            else
            {
                TempData["Message"] = "Leave is not Granted";
            }
            return RedirectToAction("ShowAllEmployeesLeaveRequests");
        }
        [HttpPost]
        public ActionResult RejectLeaveRequest()
        {
            int leaveId = int.Parse(Request["LeaveId"]);
            String statusDiscription = Request["StatusDiscriptioin"];
            if (statusDiscription == null)
            {
                statusDiscription = "No commnet";
            }
            // Same handling as approval: a parsed LeaveId, a defaulted comment, and a bool that
            // only picks the wording.
            if ((new EmployeeLeavesDB()).RejectRequest(leaveId, statusDiscription))
            {
                TempData["Message"] = "Leave is Successfully rejected";
            }
            else
            {
                TempData["Message"] = "Leave cannot be rejected";
            }
            return RedirectToAction("ShowAllEmployeesLeaveRequests");
        }
        public ActionResult ShowAllAccecptedLeaveRequests()
        {
            // Read-only list of accepted employee leave, built by EmployeesLeavesViewModelDB. The
            // rejected list below works the same way.
            var acceptedEmployeesLeaves = (new EmployeesLeavesViewModelDB()).GetAllAcceptedEmployeesLeaves();
            return View(acceptedEmployeesLeaves);
        }
        public ActionResult ShowAllRejectedLeaveRequests()
        {
            var rejectedEmployeesLeaves = (new EmployeesLeavesViewModelDB()).GetAllRejectedEmployeesLeaves();
            return View(rejectedEmployeesLeaves);
        }
        public ActionResult ShowAllStudentsLeaveRequests()
        {
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            // Student version of ShowAllEmployeesLeaveRequests. The student approve and reject
            // POSTs return here with their notice.
            List<StudentLeavesViewModel> allStudentsLeavesView = (new StudentLeavesViewModelDB()).GetAllStudentLeaves();
            return View(allStudentsLeavesView);
        }
        public ActionResult ShowAllStudentAcceptedLeaveRequests()
        {
            var acceptedStudentsLeaves = (new StudentLeavesViewModelDB()).GetAllAcceptedStudentsLeaves();
            return View(acceptedStudentsLeaves);
        }
        public ActionResult ShowAllStudentRejectedLeaveRequests()
        {
            var rejectedStudentsLeaves = (new StudentLeavesViewModelDB()).GetAllRejectedStudentsLeaves();
            return View(rejectedStudentsLeaves);
        }
        [HttpPost]
        public ActionResult ApproveStudentLeaveRequest()
        {
            // Matches the employee approval action, but uses StudentLeavesDB and returns to the
            // student request list.
            int leaveId = int.Parse(Request["LeaveId"]);
            String statusDiscription = Request["StatusDiscriptioin"];
            if (statusDiscription == null)
            {
                statusDiscription = "No commnet";
            }
            if ((new StudentLeavesDB()).ApproveRequest(leaveId, statusDiscription))
            {
                TempData["Message"] = "Leave Successfully Approved";
            }
            else
            {
                TempData["Message"] = "Leave cannot be Approved";
            }
            return RedirectToAction("ShowAllStudentsLeaveRequests");
        }
        [HttpPost]
        public ActionResult RejectStudentLeaveRequest()
        {
            // Rejects through StudentLeavesDB, with the same LeaveId parsing and comment default.
            int leaveId = int.Parse(Request["LeaveId"]);
            String statusDiscription = Request["StatusDiscriptioin"];
            if (statusDiscription == null)
            {
                statusDiscription = "No commnet";
            }
            if ((new StudentLeavesDB()).RejectRequest(leaveId, statusDiscription))
            {
                TempData["Message"] = "Leave Successfully Rejected";
            }
            else
            {
                TempData["Message"] = "Leave cannot be Rejected";
            }
            return RedirectToAction("ShowAllStudentsLeaveRequests");
        }
        public ActionResult AddNewBus()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            // The add form gets its grades from GetGradeSelectList and its routes from RoutesDB.
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();
            ViewBag.RouteSelectList = (new RoutesDB()).GetRouteSelectList();
            return View();
        }
        [HttpPost]
        public ActionResult AddNewBus(Bus bus)
        {
            // The bus is saved only if it passed model validation. Either way, the add form is
            // shown again with a notice.
            if (ModelState.IsValid)
            {
                (new BusesDB()).AddNewBus(bus);
                TempData["Message"] = "New bus Added";
            }
            else
            {
                TempData["Error"] = "unable to Add bus, Invalid Arguments";
            }
            return RedirectToAction("AddNewBus");
        }
        public ActionResult EditBus(int id)
        {
            Bus bus = (new BusesDB()).GetBusById(id);
            // The edit form gets grade and route select lists, plus the bus loaded by id.
            ViewBag.GradeSelectList = gradeDB.GetAllGradesSelectList();
            ViewBag.RouteSelectList = (new RoutesDB()).GetRouteSelectList();
            return View(bus);
        }
        [HttpPost]
        public ActionResult EditBus(Bus bus)
        {
            // After a valid or invalid edit the user lands on ListAllBuses, which copies the
            // notice into ViewBag.
            if (ModelState.IsValid)
            {
                (new BusesDB()).EditBus(bus);
                TempData["Message"] = "Bus Editted";
            }
            else
            {
                TempData["Error"] = "Unable to edit bus. Invalid Arguments";
            }
            return RedirectToAction("ListAllBuses");
        }
        /// <summary>
        /// Deletes by id from a GET request and returns to the list without a notice.
        /// </summary>
        public ActionResult DeleteBus(int id)
        {
            (new BusesDB()).DeleteBus(id);
            return RedirectToAction("ListAllBuses");
        }
        public ActionResult ListAllBuses()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            List<Bus> buses = (new BusesDB()).GetAllBuses();
            // A null result renders the view with no model. Otherwise each Bus becomes a
            // ListAllBusesViewModel row.
            if (buses == null)
            {
                return View();
            }
            List<ListAllBusesViewModel> listOfBuses = (new ListAllBusesViewModel()).GetAllBusesViewModel(buses);
            return View(listOfBuses);
        }
        public ActionResult AddNewRoute()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            return View();
        }
        [HttpPost]
        public ActionResult AddNewRoute(Route route)
        {
            // The route is saved only when it passed validation, and the add form is shown again
            // either way.
            if (ModelState.IsValid)
            {
                (new RoutesDB()).AddNewRoute(route);
                TempData["Message"] = "Route Successfully Added";
            }
            else
            {
                TempData["Error"] = "Unable to Add New Route. Invalid parameters";
            }
            return RedirectToAction("AddNewRoute");
        }
        public ActionResult ViewRouteDetail(int id)
        {
            Route route = (new RoutesDB()).GetRouteById(id);
            return View(route);
        }
        public ActionResult ViewAllBusesInRoute(int id)
        {
            // A null list renders this action's own view with no model. Otherwise the ListAllBuses
            // view is reused with only this route's buses.
            List<Bus> buses = (new BusesDB()).GetAllBusesInRoute(id);
            if (buses == null)
            {
                return View();
            }
            List<ListAllBusesViewModel> listOfBuses = (new ListAllBusesViewModel()).GetAllBusesViewModel(buses);
            return View("ListAllBuses", listOfBuses);
        }
        public ActionResult ListAllRoutes()
        {
            var routes = (new RoutesDB()).GetAllRoutes();
            return View(routes);
        }
        public ActionResult EditRoute(int id)
        {
            // Loads the route to prefill the edit form.
            Route route = (new RoutesDB()).GetRouteById(id);
            return View(route);
        }
        [HttpPost]
        public ActionResult EditRoute(Route route)
        {
            if (ModelState.IsValid)
            {
                (new RoutesDB()).EditRoute(route);
                TempData["Message"] = "Route Edited Successfully";
            }
            else
            {
                TempData["Error"] = "Unable to Edit Route. Invalid arguments";
            }
            // Both valid and invalid edits end on the route list.
            return RedirectToAction("ListAllRoutes");
        }
        public ActionResult DeleteRoute(int id)
        {
            (new RoutesDB()).DeleteRoute(id);
            // The route list is reached with a deletion notice left in TempData.
            TempData["Message"] = "Route Deleted";
            return RedirectToAction("ListAllRoutes");
        }
    }
}
