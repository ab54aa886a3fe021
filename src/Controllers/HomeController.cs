/*
 * Signs users in by checking the submitted credentials against employees first and then students,
 * setting a forms-authentication cookie named after the role and storing the matched Id in
 * Session["UserId"] before redirecting to that role's area. A student lookup only runs when no
 * employee matches. Logout removes the cookie and returns to the sign-in page.
 */
using SchoolManagementSystem.Models;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace SchoolManagementSystem.Controllers
{
    public class HomeController : Controller
    {
        StudentDB stdDB = new StudentDB();
        EmployeeDB empDB = new EmployeeDB();
        public ActionResult Index()
        {
            return RedirectToAction("SignIn");
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }




        public ActionResult SignIn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult SignIn(String UserName, string Password)
        {
            Employee emp = empDB.GetEmployee(UserName, Password);
            if (emp != null)
            {
                // CompareTo returns 0 only for exactly "Admin", so every other employee category
                // goes to the Teacher area.
                if (emp.Category.CompareTo("Admin") == 0)
                {
                    FormsAuthentication.SetAuthCookie(emp.Category, false);
                    Session["UserId"] = emp.Id;
                    return RedirectToAction("../Admin/Index");
                }
                FormsAuthentication.SetAuthCookie(emp.Category, false);
                Session["UserId"] = emp.Id;
                return RedirectToAction("../Teacher/Index");
            }

            Student std = stdDB.GetStudentByUserName(UserName, Password);
            if (std != null)
            { 
                Session["UserId"] = std.Id;
                FormsAuthentication.SetAuthCookie("Student", false);
                return RedirectToAction("../Student/Index");
            }
            // The view reads Error to show that sign-in failed.
            ViewBag.Error = 1;

            return View();
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            return RedirectToAction("SignIn");
        }
    }
}
