using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        //AddNewClass2 is a method used to save a class after a new class is filled up with details
        public ActionResult AddNewClass2()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];

            /*getting new class' gradeName from the html.
            This is an attribute that shows up on the select options and 
            is added to the dom/html by a forEach loop*/
            int gradeId = Convert.ToInt32(Request["gradeName"]);

            /*Setting the Session's var called gradeId to the value retrievd from the
             Request above*/
            Session["gradeId"] = gradeId;

            /*calling the getGradeById method below*/
            Grade grade = gradeDB.GetGradeById(gradeId);

            /*redirect the user join AddClassInGrade method 
           (which calls the AddClassInGrade.cshtml view)*/
            return RedirectToAction("AddClassInGrade", new { gradeName = grade.Name, gradeId = grade.Id });
        }


        /*ListAllGrades() is a method that a lists all availble grades/classes
         that the school has. It calls an object of GradeDB.cs model and also accesses
         the method of GetAllGrade() inside that object 
         and returns the output to ListAllGrade.cshtml view*/
        public ActionResult ListAllGrades()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            List<Grade> ListGrade = gradeDB.GetAllGrades();
            return View(ListGrade);
        }

        /*EditGrade() is a method used to access a grade by id to
         edit grade details. It calls an object of GradeDB 
         and also accesses a method in the object
         called GetGradeById to display the grade needed. 
         the output is then returned to the EditGrade.view*/
        public ActionResult EditGrade(int Id, int val)
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            //set a TempData here to act as a control point
            TempData["EditValue"] = val;

            Grade grade = gradeDB.GetGradeById(Id);
            return View(grade);
        }

        /*This method is executes after the user has changed the values of a grade
         and clicks on the save changes button on the html/dom. 
         the edited grade information is then saved in the method. This method also
         controls the redirection at the end of execution*/ 
        [HttpPost]
        public ActionResult EditGrade(Grade grade)
        {
            /*According to the design thats being followed, back buttons should work like
             *Cancel buttons, thus TempData should take control of where the back button
             *should be redirected to*/

            gradeDB.EditGrade(grade);

            TempData["Message"] = "Grade Has Been Edited";
            int editValue = (int)TempData["EditValue"];

            /*TempData controlling redirection action.
            When the editing grade is via the ListAllGrades.cshtml, 
            the val variable = 349 which is a secret code,
             so that AdminController can know where its supposed to redirect the admin.
             However, if the editing is done on the AddSubjectsInGrade.cshtml,
             the val variable = 455 which is also a secret code*/
            if (editValue == 349)
                return RedirectToAction("ListAllGrades");
            else if (editValue == 455)
            {
                return RedirectToAction("AddSubjectsInGrade", new { gradeName = grade.Name, gradeId = grade.Id });
            }

            return RedirectToAction("Error");
        }

        /*ViewAllClassesInGrade is a method used to access and display all classes in
         a specific grades, it uses the grade id as a unique identifier to access this
         information. It also uses an object to call a method in GradeClassBatchViewModel
         called GetAllGradeClassBatchViewModelByGradeId inoder to display information
         on resulting pages*/
        public ActionResult ViewAllClassesInGrade(int id)
        {
            Session["GradeId"] = id;//for reference

            string gradeName = gradeDB.GetGradeNameById(id);
            ViewBag.GradeName = gradeName;

            List<GradeClassBatchViewModel> gradeClassBatchViewModel = 
                new SchoolManagementSystem.Models.GradeClassBatchViewModel()
                .GetAllGradeClassBatchViewModelByGradeId(id);

            return View(gradeClassBatchViewModel);
        }

        /*EditClass is a method that is used to access a class by the class' id for the
         sake of editing the class information. It uses an object of ClassDB to access
         a method in that title that's called GetClassById that returns values for display
         of contents in the EditClass.cshtml. This object is also used to access a method
         for changing the contents of a class called EditClass that saves changes
         done to a class.*/
        public ActionResult EditClass(int id)
        {

            int gradeId = Session["GradeId"] != null ? (int)Session["GradeId"] : classDB.GetGradeId(id);
            ViewBag.gradeId = gradeId.ToString();

            string gradeName = gradeDB.GetGradeNameById(gradeId);
            ViewBag.gradeName = gradeName;

            Class clas = classDB.GetClassById(id);

            ViewBag.batchList = batchDB.GetBatchSelectList();

            return View(clas);
        }

        /*EditClass is a method used to save information afftier a user
         has completed filling details on a specific class. It uses object
         classDB to access a method in that object titled EditClass
         for the sake of saving the details in the database. 
         It also controls reloading of the ViewAllClassesInGrade.cshtml page
         with up to date information */
        [HttpPost]
        public ActionResult EditClass(Class clas)
        {
            classDB.EditClass(clas);
            return RedirectToAction("ViewAllClassesInGrade", new { id = Session["GradeId"] != null ? (int)Session["GradeId"] : classDB.GetGradeId(clas.Id) });
        }

        /*DeleteClass is a method used to access a class by it's unique id and 
         call a method in the classDB called DeleteClassById oder to delete the 
         class appropriately from the database*/
        public ActionResult DeleteClass(int id)
        {
            int gradeId = Session["GradeId"] != null ? (int)Session["GradeId"] : classDB.GetGradeId(id);
            classDB.DeleteClassById(id);
            return RedirectToAction("ViewAllClassesInGrade",
                new { id = gradeId });
        }
        public ActionResult ViewAllStudentsInClass(int id)
        {
            List<Student> students = studentDB.GetAllStudentsByClassId(id);
            return View("ListAllStudents", students);
        }


        /*ViewAllSubjectTeacherInClass is an action result that gets a class's id by the 
         * value of the id variable within this action and passes it to the GetAllSubjectTeacherListInClass
         * method that is in the SubjectTeacherViewModel model that gets the 
         * list of subjects for the class of that id. Then passes the list to the view result*/
        public ActionResult ViewAllSubjectTeacherInClass(int id)
        {
            List<SubjectTeacherViewModel> subjectTeacherViewModel =
                new SchoolManagementSystem.Models.SubjectTeacherViewModel()
                .GetSubjectTeacherListInClass(id);
            return View(subjectTeacherViewModel);
        }


        /*EditSubjectTeacherInClass is a method used to get data out of the ClassSubjectTeacher
         model and appending it to the ViewBag and give it out to the UI for editing purposes.
         This class returns the view results and the data appended to it. */
        public ActionResult EditSubjectTeacherInClass(int id)
        {
            ClassSubjectTeacher classSubjectTeacher = classSubjectTeacherDB.GetClassSubjectTeacherById(id);
            //pass subject names
            ViewBag.SubjectName = subjectDB.GetSubjectById(
                (int)classSubjectTeacher.SubjectId).Name;
            //pass teachers names
            ViewBag.TeacherName = employeeDB.GetTeacherNameById(
                (int)classSubjectTeacher.TeacherId);
            //pass select list of teacher for dropdownlist
            ViewBag.TeachersSelectList = employeeDB.GetTeachersSelectList();
            return View(classSubjectTeacher);
        }


        /*EditSubjectTeacherInClass is a model used to take in edited data of the 
         * subject teacher by passing in a ClassSubjectTeacher model's object. 
         * It calls the Update method of classSubjectTeacherDB's model that gets 
         * a connection to the database, accesses the ClassSubjectTeacher table and
         * save the editided data and return the edited data to the UI for appropriate
         * feedback */
        [HttpPost]
        public ActionResult EditSubjectTeacherInClass(ClassSubjectTeacher cst)
        {
            classSubjectTeacherDB.Update(cst);
            return RedirectToAction("ViewAllSubjectTeacherInClass", new {
                id = (int)cst.ClassId});
        }

        /*DeleteSubjectTeacherInClass is a method used to delete subject teacher
         from a specified class i.e only removing the teacher from the class's list
         of subjects and teachers. The teacher wpeens still exist on the database.
         The id is the class id that the results will get reloaded with. */
        public ActionResult DeleteSubjectTeacherInClass(int id)
        {
            //Delete() returns the deleted row's class id
            int cid = classSubjectTeacherDB.Delete(id);
            return RedirectToAction("ViewAllSubjectTeacherInClass", new { id = cid });
        }

        /*Notifications method gets the notification model into the ViewBag
         * and passes the data and populates it to the UI*/
        public ActionResult Notifications()
        {
            gts.Set();
            return View(gts);
        }


        /*Notifications method gets the notification model to pass/save data into database
         * and send via email/s*/
        [HttpPost]
        public ActionResult Notifications(string message, object sender)
        {
            /*Take message and other stuff like targets from Request 
             * into the database and send it oooooot*/
            string all_students = Request["all_students"];
            string all_employees = Request["all_employees"];
            string all_parents = Request["all_parents"];
            string parent = Request["parent"];
            string student = Request["student"];
            string staff = Request["staff"];
            string grade = Request["grade"];

            int type = -1; //notification type i.e if its email or sms

            if (Request["email"] != null && Request["sms"] != null)
                type = 2; //send both email and sms
            else if (Request["email"] != null)
                type = 0; // sending email/s
            else
                type = 1; //sending sms/s


            if (all_students != null)
            {
                studentDB.SendToAllStudents(message, type);
            }
            if (all_employees != null)
            {
                employeeDB.SendToAllEmployees(message, type);
            }

            if (all_parents != null)
            {
                studentDB.SendToAllParents(message, type);
            }


            if (parent != null)
            {
                string[] listOfParents = Request.Form.GetValues("parents");
                studentDB.SendParentById(message, listOfParents, type);

            }

            if (student != null)
            {
                string[] listOfStudents = Request.Form.GetValues("students");
                studentDB.SendStudentById(message, listOfStudents, type);
            }

            if (staff != null)
            {
                string[] listOfEmp = Request.Form.GetValues("emp");
                employeeDB.SendEmployeeById(message, listOfEmp, type);
            }
                

            if (grade != null)
            {
                string[] grades = Request.Form.GetValues("grades");
                studentDB.SendByGrade(message, grades, type);
            }
                




            return RedirectToAction("Notifications");
        }
        public ActionResult AddNewUser()
        {
            return View();
        }

        [HttpPost]
        public ActionResult AddNewUser(Employee emp)
        {
            emp.Status = 1;
            employeeDB.AddEmployee(emp);
            TempData["Message"] = "New user added ssuccessfully.";
            return RedirectToAction("ListAllUsers");
        }

        public ActionResult EditUser(string id)
        {
            return View(employeeDB.GetEmployeeDetailById(Convert.ToInt32(id)));
        }

        [HttpPost]
        public ActionResult EditUser(Employee emp)
        {
            employeeDB.EditEmployee(emp);
            TempData["Message"] = "User updated ssuccessfully.";
            return RedirectToAction("ListAllUsers");
        }

        public ActionResult EditUserPassword(string id)
        {
            return View(employeeDB.GetEmployeeDetailById(Convert.ToInt32(id)));
        }

        [HttpPost]
        public ActionResult EditUserPassword(Employee emp)
        {
            Employee user = employeeDB.GetEmployee(emp.Id);
            user.Password = emp.Password;
            employeeDB.EditEmployee(user);
            TempData["Message"] = "User password updated ssuccessfully.";
            return RedirectToAction("ListAllUsers");
        }

        public ActionResult ListAllUsers()
        {
            List<Employee> emp = employeeDB.GetAllEmployees();
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View(emp);
        }

        public ActionResult ChangeUserStatus(string id)
        {
            employeeDB.ChangeStatus(Convert.ToInt32(id));
            return RedirectToAction("ListAllUsers");
        }


        //when the edit selection is on and the plus is clicked at the bottom, this is where it ends up
        [HttpPost]
        public ActionResult UpdateUsersById()
        {
            string value = Request["Values"];
            string empListString = Request.Form["EmpLists"];
            if (!string.IsNullOrEmpty(empListString))
            {
                string[] Lists;
                Lists = empListString.Split(',');
                List<int> empLists = new List<int>();
                for (var j = 0; j < Lists.Length; j++)
                {
                    empLists.Add(Convert.ToInt32(Lists[j]));
                }

                if (value.CompareTo("Delete")==0)
                {
                    foreach (var id in empLists)
                    {
                        employeeDB.DeleteEmployeeById(id);
                    }
                }
                else if(value.CompareTo("Enable")==0)
                {
                    foreach (var id in empLists)
                    {
                        employeeDB.EnableUser(id);
                    }
                }
                else if(value.CompareTo("Disable") == 0)
                {
                    foreach (var id in empLists)
                    {
                        employeeDB.DisableUser(id);
                    }
                }
            }

            TempData["Message"] = "User updated ssuccessfully.";
            return RedirectToAction("ListAllUsers");
        }
        public ActionResult DisableUsers()
        {
            return RedirectToAction("ListAllUsers");
        }

        /*CreateNewCard is a method used to pass lists to the UI that allows an admin
         * to create a card for a class*/
        public ActionResult CreateNewCard()
        {
            ViewBag.ListGrade = gradeDB.GetAllGrades();
            ViewBag.ListBatch = batchDB.GetAllBatches();
            return View();
        }


        /*CreateNewCard is a method used to pass data that an admin enteres
         * after he/she edits the html, to save it to the database and pass it to the format card method*/
        [HttpPost]
        public ActionResult CreateNewCard(Exam exam)
        {
            Exam e = examDB.CheckExam(exam);
            if (e == null)
            {
                int id = examDB.AddExam(exam);
                Session["EGrade"] = (gradeDB.GetGradeById(exam.GradeId)).Name;
                Session["EGradeId"] = exam.GradeId;
                Session["ExamId"] = id;
                Session["EQuarter"] = exam.Name;
                return RedirectToAction("FormatCard");
            }

            Session["EGrade"] = (gradeDB.GetGradeById(e.GradeId)).Name;
            Session["EGradeId"] = e.GradeId;
            Session["ExamId"] = e.Id;
            Session["EQuarter"] = e.Name;
            return RedirectToAction("EditFormatCard");
        }

        public ActionResult FormatCard()
        {
            return View();
        }
    }
}
