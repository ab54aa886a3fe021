/*
 * Serves the admin pages that create, list, view, edit and delete students, employees, subjects,
 * batches and grades, passing each request to the matching store object (studentDB, employeeDB,
 * subjectDB, batchDB, gradeDB) and rendering or redirecting on the result. GET actions load
 * records and render a view. POST actions write the change and then redirect, so a browser refresh
 * does not resubmit the form. Status text crosses those redirects in TempData under "Message" and
 * "Error", and the receiving GET action copies it into ViewBag for the view. Grade creation takes
 * two steps: AddNewGrade2 saves the grade, then redirects to AddSubjectsInGrade with the new
 * grade's name and Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
        //
        // GET: /Admin/

        public ActionResult Index()
        {
            // TempData entries survive one redirect and are cleared once read, so a message set by
            // an action that redirects here is shown once and then disappears.
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View();
        }

        public ActionResult Error()
        {
            return View();
        }

        #region Student Controller Action Methods
        #region Add Student
        /// <summary>
        /// Function for redirecting the control to Add Student Page
        /// </summary>
        /// <returns></returns>
        public ActionResult AddNewStudent()
        {
            // Builds a blank student whose Id is filled in before the form is shown, so the view
            // can display the key the new record will get.
            Student student = new Student();
            student.Id = studentDB.GetMaxId();    //Generates the New Student primary Unique Key Id to be added to DataBase.
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();  //Generated the Dropdown list for selecting the grade of a student
            ViewBag.Error = TempData["Error"];
            return View(student);
        }

        /// <summary>
        /// Returns the parents details of the given student Id as a json file
        /// </summary>
        /// <param name="studentId">Student Id for which the parent data should be retrived</param>
        /// <returns>A Json object which contains the parent data</returns>
        public JsonResult GetParent(int studentId)
        {
            // Copies only the eight parent fields into an anonymous object, so the JSON sent back
            // carries just the father's and mother's details, not the whole student record.
            var student = studentDB.GetStudentsParent(studentId);
            var stuParent = new { FatherName = student.FatherName, FatherEmail = student.FatherEmail, FatherIqamaNumber = student.FatherIqamaNumber, FatherIqamaExpiry = student.FatherIqamaExpiry, FatherMobile = student.FatherMobile, MotherEmail = student.MotherEmail, MotherMobile = student.MotherMobile, MotherName = student.MotherName };
            // AllowGet is required because MVC's Json helper refuses GET requests by default, and
            // this action is reached by GET.
            return Json(stuParent, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds a student to the database
        /// </summary>
        /// <param name="student">Student object to be added</param>
        /// <returns>Redirects to the list of all students</returns>
        [HttpPost]
        public ActionResult AddNewStudent(Student student)
        {
            try
            {
                // The "parent" form field selects how the new student gets parent data: "2" means
                // the parent fields typed into the form, anything else means copying them from an
                // existing student.
                string[] rb = Request.Form.GetValues("parent");
                //If the rb value is 2, the student is added with the data entered in the form.
                if (rb[0].CompareTo("2") == 0)
                {
                    studentDB.AddStudent(student);
                }

                //else the rb is set to 1 which means that the student has the same parent as another sudent of the selected grade.
                //so we copy the entire parent data to the new student.
                else
                {
                    //Only add the student , if the student id from combo box have a value else dont add the student
                    if (Request["parentId"] != null)
                    {
                        // Example: with parent=1 and parentId=7, student 7 is loaded and its
                        // father and mother fields overwrite those bound from the form, then the
                        // new student is saved with them.
                        string id = Request["parentId"];
                        Student par = studentDB.GetStudentById(Convert.ToInt32(id));
                        student.FatherEmail = par.FatherEmail;
                        student.FatherIqamaExpiry = par.FatherIqamaExpiry;
                        student.FatherIqamaNumber = par.FatherIqamaNumber;
                        student.FatherMobile = par.FatherMobile;
                        student.FatherName = par.FatherName;
                        student.MotherEmail = par.MotherEmail;
                        student.MotherMobile = par.MotherMobile;
                        student.MotherName = par.MotherName;
                        studentDB.AddStudent(student);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in either branch ends here, including a failed lookup or
                // conversion of parentId, and sends the user back to the add form with this error
                // message.
                TempData["Error"] = "Student not added: choose the parents, or give an existing student's id for them";
                return RedirectToAction("AddNewStudent");
            }
            // Also reached when the copy branch runs without a parentId; in that case nothing was
            // saved but the user still lands on the list.
            return RedirectToAction("ListAllStudents");
        }

        /// <summary>
        /// Adds the studend data from a CSV file
        /// </summary>
        /// <param name="File">Csv file containing the student data</param>
        [HttpPost]
        public ActionResult AddStudentCSV(HttpPostedFileBase File)
        {
            if (File != null && File.ContentLength > 0)
            {
                // GetFileName removes any directory part of the client-supplied name, so only the
                // bare file name is combined with the upload folder.
                string fileName = Path.GetFileName(File.FileName);
                string folder = Path.GetFullPath(Server.MapPath("~/App_Data/Files/"));
                // Ending the folder with exactly one separator makes the prefix test below match
                // only paths inside this folder, not a sibling folder whose name merely starts the
                // same way.
                folder = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Example: folder "C:\site\App_Data\Files\" and name "list.csv" give
                // "C:\site\App_Data\Files\list.csv", which passes all three checks below.
                string filePath = Path.GetFullPath(Path.Combine(folder, fileName));
                // The length check rejects a path that resolves to the folder itself, and the
                // prefix check rejects any name that would resolve outside the folder.
                if (!string.IsNullOrEmpty(fileName)
                    && filePath.Length > folder.Length
                    && filePath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                {
                    Directory.CreateDirectory(folder);
                    File.SaveAs(filePath);
                    // Only the bare file name is passed on, so AddStudentByCSV works with a name
                    // relative to App_Data/Files, not the full path.
                    studentDB.AddStudentByCSV(fileName);
                }
            }
            // The user is sent to the student list whether or not a file was saved; an empty or
            // rejected upload gives no message.
            return RedirectToAction("ListAllStudents");
        }

        #endregion

        #region ListAllStudents
        /// <summary>
        /// Lists the details of all the students in the datbase
        /// </summary>
        /// <returns>Returns the details view of all the students</returns>
        public ActionResult ListAllStudents()
        {
            List<Student> studentList = studentDB.GetAllStudents();
            return View(studentList);
        }

        #endregion

        #region Edit Student
        /// <summary>
        /// Returns the edit view of the selected students
        /// </summary>
        /// <param name="Id">The Id of the student to be edited</param>
        /// <returns></returns>
        public ActionResult EditStudent(string Id)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
            // text; the other string Id actions below convert the same way.
            int stuId = Convert.ToInt32(Id);
            return View(studentDB.GetStudentById(stuId));
        }

        /// <summary>
        /// Edits the details of a student
        /// </summary>
        /// <param name="student">The student object whose details are to be updated</param>
        /// <returns>Redirects the control to the List student details view.</returns>
        [HttpPost]
        public ActionResult EditStudent(Student student)
        {
            studentDB.EditStudent(student);
            return RedirectToAction("ListAllStudents");
        }
        #endregion

        #region Delete Student
        /// <summary>
        /// Deletes the details of a student
        /// </summary>
        /// <param name="Id">The Id of the student to be deleted</param>
        /// <returns>Redirects the control to the List student details view.</returns>
        public ActionResult DeleteStudent(string Id)
        {
            int stuId = Convert.ToInt32(Id);
            // The student is deleted and the user is sent straight to the list; no confirmation
            // page is shown by this action.
            studentDB.DeleteStudentById(stuId);
            return RedirectToAction("ListAllStudents");
        }
        #endregion

        #region ViewStudentDetails
        
        public ActionResult ViewStudentDetails(string Id)
        {
            int stuId = Convert.ToInt32(Id);
            return View(studentDB.GetStudentById(stuId));
        }
        #endregion

        #endregion
        #region Employee controller Action methods
        public ActionResult AddEmployee()
        {
            ViewBag.Message = TempData["Message"];
            Employee emp = new Employee();
            // The new employee's Id is filled in before the form is shown, as for students.
            emp.Id = employeeDB.GetMaxId();
            return View(emp);
        }
        [HttpPost]
        public ActionResult AddEmployee(Employee employee)
        {
            // Every employee added through this form is stored with Status set to 1, whatever the
            // form posted.
            employee.Status = 1;
            employeeDB.AddEmployee(employee);
            TempData["Message"] = "Employee added.";
            // Redirects back to the empty add form rather than to the list, so several employees
            // can be entered in a row; the GET action shows the message and a fresh Id.
            return RedirectToAction("AddEmployee");
        }

        //List Employees
        public ActionResult ListAllEmployees()
        {
            List<Employee> empList = employeeDB.GetAllEmployees();
            return View(empList);
        }
        //VIew Details
        public ActionResult ViewEmployeeDetail(string Id)
        {
            int empId = Convert.ToInt32(Id);
            return View(employeeDB.GetEmployeeDetailById(empId));
        }

        //Delete employee
        public ActionResult DeleteEmployee(string Id)
        {
            int empId = Convert.ToInt32(Id);
            employeeDB.DeleteEmployeeById(empId);
            return RedirectToAction("ListAllEmployees", "Admin");
        }

        //Edit employee
        [HttpPost]
        public ActionResult EditEmployee(Employee employee)
        {
            employeeDB.EditEmployee(employee);
            return RedirectToAction("ListAllEmployees", "Admin");
        }
        /// <summary>
        /// The GET overload loads the employee into the edit form, and the [HttpPost] overload
        /// above saves the submitted form; MVC picks between them by HTTP verb.
        /// </summary>
        public ActionResult EditEmployee(string Id)
        {
            int empId = Convert.ToInt32(Id);
            return View(employeeDB.GetEmployee(empId));
        }



        #endregion
        #region Subject Controller Action Methods

        public ActionResult AddSubject()
        {
            // Create = 1 is set only when the form is opened by GET.
            ViewBag.Create = 1;
            return View();
        }
        [HttpPost]
        public ActionResult AddSubject(Subject sbj)
        {
            subjectDB.AddSubject(sbj);
            TempData["Message"]="New subject added successfuly.";
            // CreateAndNew is present only when that submit button was pressed; it keeps the user
            // on a blank add form instead of going to the list.
            if (Request["CreateAndNew"] != null)
            {
                ViewBag.Error = TempData["Error"];
                // Reading the message just stored in TempData marks it for removal, so it is shown
                // on this re-rendered form and not again on the next page.
                ViewBag.Message = TempData["Message"];
                return View();
            }
            else
             return RedirectToAction("ListAllSubjects");
        }

        public ActionResult ListAllSubjects()
        {
            List<Subject> subjectList = subjectDB.GetAllSubject();
            ViewBag.Error = TempData["Error"];
            ViewBag.Message = TempData["Message"];
            return View(subjectList);
        }
        public ActionResult ViewSubjectDetails(string Id)
        {
            int sbjId = Convert.ToInt32(Id);
            return View(subjectDB.GetSubjectById(sbjId));
        }
        public ActionResult DeleteSubject(string Id)
        {
            int sbjId = Convert.ToInt32(Id);
            subjectDB.DeleteSubjectById(sbjId);
            // The message is picked up by ListAllSubjects, which copies TempData into ViewBag.
            TempData["Message"] = "Subject deleted successfuly.";
            return RedirectToAction("ListAllSubjects", "Admin");
        }
        public ActionResult EditSubject(string Id)
        {
            int sbjId = Convert.ToInt32(Id);
            return View(subjectDB.GetSubjectById(sbjId));
        }
        [HttpPost]
        public ActionResult EditSubject(Subject sbj)
        {
            subjectDB.EditSubject(sbj);
            TempData["Message"] = "Subject updated successfully.";
            return RedirectToAction("ListAllSubjects", "Admin");
        }

        #endregion
        #region Batch Controller Action Methods

        #region AddBatch
        /// <summary>
        /// Returns the add new batch view
        /// </summary>
        /// <returns>New Batch view</returns>
        public ActionResult AddBatch()
        {
            return View();
        }

        /// <summary>
        /// Adds a new batch and redirects to the ListAllBatch view
        /// </summary>
        /// <param name="b">Batch object</param>
        /// <returns>List all batch view</returns>
        [HttpPost]
        public ActionResult AddBatch(Batch b)
        {
            // The batch is added and the user goes to the list; no message is set, unlike the
            // subject and grade actions.
            batchDB.AddBatch(b);
            return RedirectToAction("ListAllBatch");
        }
        #endregion

        #region ListAllBatches
        /// <summary>
        /// Returns all the batch as a list
        /// </summary>
        /// <returns>ListAllBatch Page with data</returns>
        public ActionResult ListAllBatch()
        {
            return View(batchDB.GetAllBatches());
        }
        #endregion

        #region ViewBatchDetails
        /// <summary>
        /// Shows the details of a batch
        /// </summary>
        /// <param name="Id">Batch Id for which data should be retrieved</param>
        /// <returns>View model containign batch details</returns>
        public ActionResult ViewBatchDetails(int Id)
        {
            // The batch actions take an int Id, so model binding does the conversion instead of
            // Convert.ToInt32.
            return View(batchDB.GetBatchById(Id));
        }
        #endregion

        #region Edit Batch
        /// <summary>
        /// Returns the editbatch view
        /// </summary>
        /// <param name="Id">Id of the batch to be edited</param>
        /// <returns>View </returns>
        public ActionResult EditBatch(int Id)
        {
            return View(batchDB.GetBatchById(Id));
        }

        /// <summary>
        /// Edits the data of a batch and returns the ListAllBatch View
        /// </summary>
        /// <param name="b">Batch object containing the data to upadated</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditBatch(Batch b)
        {
            batchDB.EditBatches(b);
            return RedirectToAction("ListAllBatch");
        }
        #endregion

        #region Delete Batch
        /// <summary>
        /// Deletes a Batch
        /// </summary>
        /// <param name="Id">Id of the Batch</param>
        /// <returns></returns>
        public ActionResult DeleteBatch(string Id)
        {
            // Unlike the other batch actions, this one takes Id as a string and converts it with
            // Convert.ToInt32.
            batchDB.DeleteBatchById(Convert.ToInt32(Id));
            return RedirectToAction("ListAllBatch", "Admin");
        }
        #endregion
        #endregion

        #region Grade CO

        /// <summary>
        /// Returns the New Grade page with fields to select the subjects
        /// </summary>
        /// <returns>View(AddNewGrade page)</returns>
        public ActionResult AddNewGrade()
        {
            // Shows the message or error left by AddNewGrade2 when it redirects back here after a
            // duplicate name or a failure.
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            return View();
        }
        /// <summary>
        /// Checks whether the grade already exists or not, and then add it to the datbase
        /// </summary>
        /// <returns>Redirects to the page for adding subjects to the new grade</returns>
        [HttpPost]
        public ActionResult AddNewGrade2()
        {
            string gradeName = null;
            int gradeMaxStudent;
            Grade newGrade = null;
            try
            {
                // The form is read directly from Request rather than bound to a Grade parameter.
                gradeName = Request["GradeName"];
                //validating wheter thsi grade is already present in database
                bool isNew = gradeDB.ValidateGradeName(gradeName);
                // The grade is added only when ValidateGradeName returns true; otherwise the user
                // is sent back with "Grade already exists." and nothing is added.
                if (isNew == true)
                {
                    //Add this grade to the database
                    gradeMaxStudent = Convert.ToInt32(Request["GradeMaxStudent"]);
                    ViewBag.gradeName = gradeName;
                    // AddNewGrade returns the stored grade, and its Name and Id are used for the
                    // redirect at the end of this method.
                    newGrade = gradeDB.AddNewGrade(new Grade() { Name = gradeName, MaxStudents = gradeMaxStudent });
                    ViewBag.gradeMaxStudent = gradeMaxStudent;
                    TempData["Message"] = "Grade added successfuly.";
                }
                else
                {
                    TempData["Error"] = "Grade already exists.";
                    return RedirectToAction("AddNewGrade");
                }
            }
            catch (Exception e)
            {
                // If any step throws, newGrade is still null here, so the check below sends the
                // user back to the add page with this error.
                TempData["Error"] = "Grade not added";
            }
            // Also covers AddNewGrade returning null, which gives the same redirect back to the
            // add page.
            if (newGrade == null)
            {
                return RedirectToAction("AddNewGrade");
            }
            // Name and Id go as route values, so AddSubjectsInGrade receives them as its gradeName
            // and gradeId parameters.
            return RedirectToAction("AddSubjectsInGrade", new { gradeName = newGrade.Name, gradeId = newGrade.Id});
        }

        /// <summary>
        /// Returns the view to add subjects to a grade
        /// </summary>
        /// <param name="gradeName">Grade for which subjects are to be added to</param>
        /// <param name="gradeId">GradeId of the Grade</param>
        /// <returns>View containing the checkboxes with the subject list and textbox to enter no of period</returns>
        public ActionResult AddSubjectsInGrade(string gradeName, int gradeId)
        {
            // Receives the "Grade added successfuly." message set by AddNewGrade2 just before its
            // redirect.
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            ViewBag.gradeName = gradeName;
            ViewBag.GradeId = gradeId;
            // All subjects are listed so the view can offer each one for this grade, which is
            // identified by ViewBag.GradeId.
            List<Subject> subjectList = subjectDB.GetAllSubject();
            ViewBag.subjectList = subjectList;
            return View();
        }
        #endregion


    }
}
