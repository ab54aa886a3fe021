/*
 * Manages employee records through one Entity Framework context per instance. It covers login
 * checks, adding staff with generated credentials, lookups, edits, status changes, searches, and
 * templated email or SMS notices. Every method works through the same DB field, so an entity
 * loaded by one method is the same tracked object another method sees. That shared tracking is how
 * status changes reach the database through EditEmployee. Welcome messages are sent only after the
 * new row is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class EmployeeDB
    {
        /// <summary>
        /// Find calls on this context return entities it already tracks, so changes made to them
        /// are persisted by any later SaveChanges on it.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        Email email = new Email();

        /// <summary>
        /// Returns the matched employee's Category, or null when no row has both this user name and
        /// password.
        /// </summary>
        public string CheckEmployee(string UserName, string Password)
        {
            string Result=null;
             Employee e= DB.Employees.FirstOrDefault(x => x.UserName.Equals(UserName)
                                              && x.Password.Equals(Password)
                                              );
             if (e != null)
             {
                 Result = e.Category;
             }
             return Result;
        }
        public int GetMaxId()
        {
            int NextId;
            try
            {
                // Max over an empty table throws instead of returning a value, so the catch
                // supplies 9001 as the first id (as it does for any other error); otherwise the
                // result is one past the largest id, e.g. max 9004 gives 9005.
                NextId= DB.Employees.Max(x => x.Id);
                NextId++;
            }
            catch(Exception ex)
            {
                NextId = 9001;
            }
            return NextId;
        }

        internal List<SelectListItem> GetTeachersSelectList()
        {
            // Only an exact "Academic" category is listed; AddEmployee assigns that category to
            // every new employee, so they all appear here.
            List<Employee> teachers = DB.Employees.Where(x => x.Category.Equals("Academic")).ToList<Employee>();
            List<SelectListItem> selectedList=new List<SelectListItem>();
            foreach (Employee item in teachers)
            {
                selectedList.Add(new SelectListItem { Text = item.FullName, Value = item.Id.ToString() });
            }
            return selectedList;
        }

        public void AddEmployee(Employee e)
        {
            // With no password supplied, the first 8 of the 32 hex digits of a new GUID become the
            // password.
            if(e.Password==null)
                e.Password=Guid.NewGuid().ToString("N").Substring(0, 8);

            // The user name is the full name with spaces replaced by dots, plus "_" and GetMaxId
            // read before the insert: "A B" with max id 9004 becomes "A.B_9005".
            string username= e.FullName;
              username=username.Replace(" ", ".");

            e.UserName= username+"_"+GetMaxId();
            e.Category="Academic";

            DB.Employees.Add(e);
            DB.SaveChanges();

                    // Built only after SaveChanges succeeds, so a failed insert sends nothing; the
                    // email carries the credentials as HTML paragraphs, the later SMS text only
                    // the greeting.
                    string emailMessage = "Congratulation.You are now a team member of Greenfield Academy staff.Following is your login information</p>"
                                        + "<p>UserName: " + e.UserName
                                        + "</p><p>Password: " + e.Password;

                    // Each channel is used only when its contact field is set.
                    if (e.Email != null)
                    {
                        email.SendEmail(emailMessage, e.Email, "Welcome");
                    }

                    emailMessage = "Congratulation.You are now a team member of Greenfield Academy staff";

                   if (e.MobileNumber != null)
                       {
                    SMS.SendSMS(emailMessage, e.MobileNumber);
                }
        }

        public Employee GetEmployee(int Id)
        {
            // First throws when no row has this Id, whereas GetEmployeeDetailById returns null.
            Employee e= DB.Employees.First(x => x.Id == Id);
            return e;
        }

        internal List<Employee> GetAllEmployees()
        {
            return DB.Employees.Select( x=> x).ToList<Employee>();
        }

        internal Employee GetEmployeeDetailById(int id)
        {
            return DB.Employees.FirstOrDefault(x => x.Id == id);
        }

        internal bool DeleteEmployeeById(int id)
        {
            try
            {
                // An unknown id leaves emp null and Remove fails; that and any save error come
                // back as false instead of being thrown.
                Employee emp = GetEmployeeDetailById(id);
                DB.Employees.Remove(emp);
                DB.SaveChanges();
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        internal bool EditEmployee(Employee emp)
        {
            bool flag=false;
            try
            {
                // Only the fields below are copied; name, user name, password, category and status
                // are not, and any failure, such as an unknown Id, returns false.
                Employee oldEmp= DB.Employees.Find(emp.Id);
                oldEmp.DateOfJoining=emp.DateOfJoining;
                   oldEmp.Gender=emp.Gender;
                   oldEmp.Religion=emp.Religion;
                   oldEmp.Qulification=emp.Qulification;
                   oldEmp.TotalExperienceMonths=emp.TotalExperienceMonths;
                   oldEmp.TotalExperienceYears=emp.TotalExperienceYears;
                   oldEmp.PassportExpiry=emp.PassportExpiry;
                   oldEmp.PassportNumber=emp.PassportNumber;
                   oldEmp.Nationality=emp.Nationality;
                   oldEmp.IqamaExpiry=emp.IqamaExpiry;
                   oldEmp.IqamaNo=emp.IqamaNo;
                   oldEmp.Address1=emp.Address1;
                   oldEmp.Address2=emp.Address2;
                   oldEmp.City=emp.City;
                   oldEmp.Country=emp.Country;
                   oldEmp.HomePhone=emp.HomePhone;
                   oldEmp.MobileNumber=emp.MobileNumber;
                   oldEmp.Email=emp.Email;
                   DB.SaveChanges();
                   flag = true;
            }
            catch (Exception e)
            { }
          return flag;
        }

        internal void SendToAllEmployees(string message,int flag)
        {
            List<Employee> teachers=GetAllEmployees();
            foreach (Employee item in teachers)
            {
                // The contact guard checks MobileNumber when flag is 1 and Email otherwise; flag 0
                // sends email, 1 sends SMS, any other value sends both.
                if ((flag == 1 ? item.MobileNumber : item.Email) != null)
                {
                    // Placeholders use the teacher. prefix; rollnumber is filled with the Id and
                    // login_info with the user name. Send errors are swallowed per employee so the
                    // loop continues.
                    string temp = message.Replace("{{teacher.fullname}}", item.FullName);
                    temp = temp.Replace("{{teacher.rollnumber}}", "" + item.Id);
                    temp = temp.Replace("{{teacher.login_info}}", item.UserName);
                    try
                    {
                        if (flag == 0)
                            email.SendEmail(temp, item.Email, "Notification");
                        else if (flag == 1)
                            SMS.SendSMS(temp, item.MobileNumber);
                        else
                        {
                            email.SendEmail(temp, item.Email, "Notification");
                            SMS.SendSMS(temp, item.MobileNumber);
                        }


                    }
                    catch (Exception e)
                    { }
                }
}
        }

        internal void SendEmployeeById(string message, string[] ids, int flag)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                // Convert.ToInt32 runs outside the try, so a non-numeric id throws and ends the
                // loop; unknown ids are skipped.
                Employee emp = DB.Employees.Find(Convert.ToInt32(ids[i]));
                if (emp != null && (flag == 1 ? emp.MobileNumber : emp.Email) != null)
                {
                    // Same substitution as SendToAllEmployees but with the employee. prefix.
                    string temp = message.Replace("{{employee.fullname}}", emp.FullName);
                    temp = temp.Replace("{{employee.rollnumber}}", "" + emp.Id);
                    temp = temp.Replace("{{employee.login_info}}", emp.UserName);
                    try
                    {
                        if (flag == 0)
                            email.SendEmail(temp, emp.Email, "Notification");
                        else if (flag == 1)
                            SMS.SendSMS(temp, emp.MobileNumber);
                        else
                        {
                            email.SendEmail(temp, emp.Email, "Notification");
                            SMS.SendSMS(temp, emp.MobileNumber);
                        }


                    }
                    catch (Exception e)
                    { }
                }
            }
        }

       internal void ChangeStatus(int id)
        {
            try
            {
            Employee emp = DB.Employees.Find(id);
            // A status of 1 becomes 0; any other value becomes 1.
            if (emp.Status == 1)
                emp.Status = 0;
            else
                emp.Status = 1;
                // EditEmployee finds this same tracked entity and copies its fields onto itself,
                // and its SaveChanges is what stores the new Status. An unknown id fails on
                // emp.Status and is silently ignored, as in EnableUser and DisableUser.
                EditEmployee(emp);
            }
            catch (Exception e)
            { }
        }

       internal void EnableUser(int id)
        {
            try
            {
                Employee emp = DB.Employees.Find(id);
                
                    emp.Status = 1;
                EditEmployee(emp);
            }
            catch (Exception e)
            { }
        }
        internal void DisableUser(int id)
        {
            try
            {
                Employee emp = DB.Employees.Find(id);

                emp.Status = 0;
                EditEmployee(emp);
            }
            catch (Exception e)
            { }
        }


       internal string GetTeacherNameById(int teacherId)
       {
            // The result is dereferenced directly, so an unknown id throws to the caller instead
            // of yielding null.
            return DB.Employees.FirstOrDefault(x => x.Id == teacherId).FullName;
       }

       internal Employee SearchEmployee(Employee employee)
       {
            var search = DB.Employees.Select(x => x);
           //search by id
            if (employee.Id!=0)
            {
                search=search.Where(x => x.Id == employee.Id);
                if (search.ToList().Count>0)
                {
                    return search.ToList()[0];
                }
            }
            //search by Name
           if (!String.IsNullOrEmpty(employee.FullName))
            {
                // Name, category and mobile filters are substring matches combined with AND, and
                // empty fields are ignored: Id 0, FullName "li", Category "Acad" returns the first
                // employee whose name contains "li" and whose category contains "Acad".
                search=search.Where(x => x.FullName.Contains(employee.FullName));
            }
          //search by Type
            if (!String.IsNullOrEmpty(employee.Category))
            {
                search=search.Where(x => x.Category.Contains(employee.Category));
            }
            //search by MobileNumber
            if (!String.IsNullOrEmpty(employee.MobileNumber))
            {
                search=search.Where(x => x.MobileNumber.Contains(employee.MobileNumber));
            }

            if (search.ToList().Count > 0)
            {
                return search.ToList()[0];
            }
            else
            {
                return null;
            }
       }

        internal Employee GetEmployee(string UserName, string Password)
        {
            // Returns the whole entity for matching credentials or null, while CheckEmployee
            // returns only the category.
            return DB.Employees.FirstOrDefault(emp => emp.UserName.Equals(UserName) && emp.Password.Equals(Password));
        }
    }
}
