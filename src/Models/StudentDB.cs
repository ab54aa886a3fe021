/*
 * Data access and messaging for students over one Entity Framework context: login checks,
 * admission with generated credentials, bulk admission from a CSV file, lookups, edits, deletes,
 * class moves and search. Admission saves the row first and then notifies by email and SMS; the
 * Send methods fill the same eight placeholders in a template and route each copy to email, SMS or
 * both according to flag. All methods share the instance's DB context, so an entity loaded or
 * changed by one call stays tracked for the next, and any SaveChanges commits every pending change
 * on that context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;

namespace SchoolManagementSystem.Models
{
    public class StudentDB
    {
        /// <summary>
        /// Shared by every method of this instance, so Find may return an entity already cached
        /// here rather than re-reading the row.
        /// </summary>
        Database1Entities DB = new Database1Entities();
        /// <summary>
        /// AddStudent and the Send methods use this for email; SMS goes through the static SMS
        /// class instead.
        /// </summary>
        Email email = new Email();

        /// <summary>
        /// Returns "Student" when some row matches both UserName and Password, else null; the
        /// comparison runs as part of the database query.
        /// </summary>
        public string CheckStudent(string UserName, string Password)
        {
            string Value = null;


            Student std = DB.Students.FirstOrDefault(x => x.UserName.Equals(UserName) && x.Password.Equals(Password));
            if (std != null)
            {
                Value = "Student";
            }
            return Value;
        }

        /// <summary>
        /// Returns one more than the highest stored Id, e.g. 15008 when the largest is 15007;
        /// nothing is reserved, so two calls with no save between them return the same number.
        /// </summary>
        public int GetMaxId()
        {

            int id;
            try
            {
                id = DB.Students.Max(x => x.Id);
                id++;
            }
            catch (Exception ex)
            {
                // Max over an empty table throws in Entity Framework because there is no value to
                // cast to int, so the first number handed out is 15001.
                id = 15001;
            }
            return id;
        }

        /// <summary>
        /// Admits a student: fills in credentials and the class name, saves the row, then sends
        /// login details by email and a notice by SMS. Any UserName passed in is overwritten.
        /// </summary>
        public void AddStudent(Student std)
        {
            // Only a null password is replaced; a GUID in "N" format is hexadecimal digits only,
            // so a generated password is 8 hex characters.
            if (std.Password == null)
            {
                std.Password = Guid.NewGuid().ToString("N").Substring(0, 8);
            }
            // For FirstName "A", FourthName "B" and a highest Id of 15007 this gives "A.B_15008";
            // a null name part becomes an empty string in the concatenation.
            std.UserName = std.FirstName + "." + std.FourthName + "_" + GetMaxId();

            // Copies the class name that ClassDB returns for this id into the Class text field.
            if (std.ClassId != null)
            {
                std.Class = new ClassDB().GetClassNameById(std.ClassId.Value);
            }
            DB.Students.Add(std);
            // The row is committed before any message goes out, so a failing notification does not
            // remove the student; SMS failures never throw here, since SendSMS returns errors as
            // text, and that result is ignored.
            DB.SaveChanges();
            // The email text contains HTML paragraph tags and includes the username and password;
            // the SMS text built below has no credentials.
            string message = "Congratulation.</p><p>Student " + std.FirstName + " " + std.FourthName + " has been admitted to Al-Torroto International School. Following is your login information</p>" + "<p>UserName: " + std.UserName + "</p>" + "<p>Password: " + std.Password;
            if (std.Email != null)
            {
                email.SendEmail(message, std.Email, "New Admition");
            }
            message = "Congratulation." + "Student " + std.FirstName + " " + std.FourthName + " has been admitted to Al-Torroto International School. Please contact school administration office to finalize admission procedures." + "(012)5550100";
            if (std.MobileNumber != null)
            {

                SMS.SendSMS(message, std.MobileNumber);
            }
        }

        /// <summary>
        /// This function is used to add students to the system via CSV file.
        /// The CSV file must contain the following columns in order.
        /// [First Name, Second Name, Third Name, Fourth Name, Arabic First Name,
        /// Arabic Fourth Name, Arabic Second Name, Arabic Third Name,
        /// Passport Number, Passport Expiry, Iqama Number, Iqama Expiry, Grade,
        /// Date of Birth, Date of Joining, Quater, Place of Birth, Gender, Nationality,
        /// Language, Religion, Address1, Address2, City, Country, Home Phone,
        /// Mobile Number, Email, Weight, Height, Blood Group, Disability, Speical Needs,
        /// Previous Institute, Passing Year, Total Marks, Obtained Marks, Emergency Name,
        /// Emergency Mobile, Emergency Phone, Emergency Email, Father Name, Father Iqama Number,
        /// Father Iqama Expiry, Father Mobile, Father Email, Mother Name, Mother Mobile, Mother Email]
        /// </summary>
        /// <param name="Name">Name of student CSV file</param>
        internal void AddStudentByCSV(string Name)
        {
            // Resolves the App_Data/Files folder of the web application to an absolute, normalized
            // path that serves as the only allowed root for the CSV file.
            string baseDir = Path.GetFullPath(System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/Files/"));
            // The trailing separator makes the prefix test below exact; without it, a sibling
            // folder such as "Files2" would also start with the base path.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses ".." segments, and Combine returns Name itself when it is
            // rooted, so the StartsWith test sees the real target; e.g. "../x.csv" resolves
            // outside Files and is rejected.
            string filePath = Path.GetFullPath(Path.Combine(baseDir, Name));
            if (!filePath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid file name.", "Name");
            }
            // FileMode.Open throws when the file does not exist.
            FileStream fs = new FileStream(filePath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string input;
            // Every line, including the first, is read as one student; there is no header row.
            while ((input = sr.ReadLine()) != null)
            {
                // Split the incoming values using a comma (,)
                string[] values = input.Split(',');

                // Each line needs at least 49 fields, or indexing throws, and plain comma
                // splitting means a field cannot itself contain a comma or quotes. Dates and
                // numbers go through Convert with the current culture; an empty numeric or date
                // field throws FormatException, which ends the import with earlier rows already
                // saved. Index 5 is ArabicFourthName, ahead of the second and third Arabic names.
                Student std = new Student()
                {
                    FirstName = values[0],
                    SecondName = values[1],
                    ThirdName = values[2],
                    FourthName = values[3],
                    ArabicFirstName = values[4],
                    ArabicFourthName = values[5],
                    ArabicSecondName = values[6],
                    ArabicThirdName = values[7],
                    PassportNumber = values[8],
                    PassportExpiry = Convert.ToDateTime(values[9]),
                    IqamaNo = Convert.ToInt32(values[10]),
                    IqamaExpiry = Convert.ToDateTime(values[11]),
                    Grade = values[12],
                    DateOfBirth = Convert.ToDateTime(values[13]),
                    DateOfJoining = Convert.ToDateTime(values[14]),
                    Quater = Convert.ToInt32(values[15]),
                    PlaceOfBirth = values[16],
                    Gender = values[17],
                    Nationality = values[18],
                    Language = values[19],
                    Religion = values[20],
                    Address1 = values[21],
                    Address2 = values[22],
                    City = values[23],
                    Country = values[24],
                    HomePhone = values[25],
                    MobileNumber = values[26],
                    Email = values[27],
                    Weight = Convert.ToInt32(values[28]),
                    Height = Convert.ToInt32(values[29]),
                    BloodGroup = Convert.ToInt32(values[30]),
                    Disability = values[31],
                    SpeicialNeeds = values[32],
                    PreviousInstitue = values[33],
                    PassingYear = Convert.ToInt32(values[34]),
                    TotalMarks = Convert.ToInt32(values[35]),
                    ObtainedMarks = Convert.ToInt32(values[36]),
                    EmergencyName = values[37],
                    EmergencyMobile_ = values[38],
                    EmergencyPhone = values[39],
                    EmergencyEmail = values[40],
                    FatherName = values[41],
                    FatherIqamaNumber = values[42],
                    FatherIqamaExpiry = Convert.ToDateTime(values[43]),
                    FatherMobile = values[44],
                    FatherEmail = values[45],
                    MotherName = values[46],
                    MotherMobile = values[47],
                    MotherEmail = values[48]
                };

                // Each row goes through the full admission path, so it gets its own username,
                // password, save and notifications before the next line is read.
                AddStudent(std);
            }

            sr.Close();
            fs.Close();
        }
        /// <summary>
        /// Loads the whole Students table into memory; the Select is an identity projection.
        /// </summary>
        public List<Student> GetAllStudents()
        {
            List<Student> lst = DB.Students.Select(x => x).ToList<Student>();
            return lst;
        }

        /// <summary>
        /// Returns null when no row has this Id.
        /// </summary>
        internal Student GetStudentById(int id)
        {
            return DB.Students.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Returns false instead of throwing: a missing Id passes null to Remove, which throws, and
        /// a failed save is caught the same way. After a failed save the row stays marked deleted
        /// in the shared context, so a later SaveChanges on this instance tries the delete again.
        /// </summary>
        internal bool DeleteStudentById(int id)
        {
            try
            {
                Student std = GetStudentById(id);
                DB.Students.Remove(std);
                DB.SaveChanges();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exact match on the Grade text; it returns an empty list when nothing matches and null
        /// only when the query throws, so callers must allow for both.
        /// </summary>
        internal List<int> GetAllStudentsIdByGrade(string grade)
        {
            try
            {
                return DB.Students.Where(x => x.Grade.Equals(grade)).Select(x => x.Id).ToList();
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// This function is used to return all the students with particualr grade ID.
        /// </summary>
        /// <param name="gradeId">Grade Id of the student</param>
        /// <returns>List of student id</returns>
        internal List<int> GetAllStudentsIdByGradeID(int gradeId)
        {
            try
            {
                // Rows whose GradeId is null never equal gradeId and are left out; as above, null
                // comes back only if the query throws.
                return DB.Students.Where(x => x.GradeId == gradeId).Select(x => x.Id).ToList();
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// Copies the editable fields from std onto the tracked row with the same Id and saves.
        /// Names, DateOfJoining, GradeId, UserName and Password are not copied and keep their
        /// stored values. Returns false when no row has that Id (the null row throws inside the
        /// try) or when the save fails.
        /// </summary>
        internal bool EditStudent(Student std)
        {
            bool flag = false;
            try
            {
                // Find checks the entities already tracked by this context before querying the
                // database.
                Student std1 = DB.Students.Find(std.Id);
                std1.Quater = std.Quater;
                std1.DateOfBirth = std.DateOfBirth;
                std1.ArabicFirstName = std.ArabicFirstName;
                std1.ArabicFourthName = std.ArabicFourthName;
                std1.ArabicSecondName = std.ArabicSecondName;
                std1.ArabicThirdName = std.ArabicThirdName;
                std1.PassportNumber = std.PassportNumber;
                std1.PassportExpiry = std.PassportExpiry;
                std1.IqamaNo = std.IqamaNo;
                std1.IqamaExpiry = std.IqamaExpiry;
                std1.Grade = std.Grade;
                std1.ClassId = std.ClassId;
                // The Class name is refreshed only for a non-zero ClassId; when ClassId becomes
                // null or 0, the previous name text is left in place.
                if (std1.ClassId != null && std1.ClassId != 0)
                {
                    std1.Class = new ClassDB().GetClassNameById(std1.ClassId.Value);
                }
                std1.DateOfBirth = std.DateOfBirth;
                std1.PlaceOfBirth = std.PlaceOfBirth;
                std1.Gender = std.Gender;
                std1.Nationality = std.Nationality;
                std1.Language = std.Language;
                std1.Religion = std.Religion;
                std1.Address1 = std.Address1;
                std1.Address2 = std.Address2;
                std1.City = std.City;
                std1.Country = std.Country;
                std1.HomePhone = std.HomePhone;
                std1.MobileNumber = std.MobileNumber;
                std1.Email = std.Email;
                std1.Weight = std.Weight;
                std1.Height = std.Height;
                std1.BloodGroup = std.BloodGroup;
                std1.Disability = std.Disability;
                std1.SpeicialNeeds = std.SpeicialNeeds;
                std1.PreviousInstitue = std.PreviousInstitue;
                std1.PassingYear = std.PassingYear;
                std1.TotalMarks = std.TotalMarks;
                std1.ObtainedMarks = std.ObtainedMarks;
                std1.EmergencyEmail = std.EmergencyEmail;
                std1.EmergencyMobile_ = std.EmergencyMobile_;
                std1.EmergencyName = std.EmergencyName;
                std1.EmergencyPhone = std.EmergencyPhone;
                std1.FatherEmail = std.FatherEmail;
                std1.FatherIqamaExpiry = std.FatherIqamaExpiry;
                std1.FatherIqamaNumber = std.FatherIqamaNumber;
                std1.FatherMobile = std.FatherMobile;
                std1.FatherName = std.FatherName;
                std1.MotherEmail = std.MotherEmail;
                std1.MotherMobile = std.MotherMobile;
                std1.MotherName = std.MotherName;
                DB.SaveChanges();
                flag = true;
            }
            catch (Exception ex)
            {

            }
            return flag;
        }

        /// <summary>
        /// This function is used to send email to all the students
        /// </summary>
        /// <param name="message">Message that shoud be sent</param>
        /// <param name="flag">0 for email, 1 for SMS, otherwise both</param>
        internal void SendToAllStudents(string message, int flag)
        {
            List<Student> lst = GetAllStudents();
            foreach (Student std in lst)
            {
                // The recipient check uses MobileNumber when flag is 1 and Email otherwise, so for
                // the combined case only Email is checked before both sends.
                if ((flag == 1 ? std.MobileNumber : std.Email) != null)
                {
                    // Fills the template by ordinal, case-sensitive replacement; a null field
                    // turns its placeholder into nothing, e.g. "Dear {{parent.Name}}" with no
                    // FatherName becomes "Dear ". Both login_info placeholders become the
                    // UserName, and rollnumber becomes the Id.
                    string str1 = message.Replace("{{parent.Name}}", std.FatherName);
                    str1 = str1.Replace("{{parent.email}}", std.FatherEmail);
                    str1 = str1.Replace("{{parent.mobile}}", std.FatherMobile);
                    str1 = str1.Replace("{{parent.mother.name}}", std.MotherName);
                    str1 = str1.Replace("{{parent.login_info}}", std.UserName);
                    str1 = str1.Replace("{{student.fullname}}", std.FirstName + " " + std.FourthName);
                    str1 = str1.Replace("{{student.rollnumber}}", std.Id + "");
                    str1 = str1.Replace("{{student.login_info}}", std.UserName);
                    // The try is per recipient, so a failed send is skipped silently and the loop
                    // goes on to the next student.
                    try
                    {
                        if (flag == 0)
                        {
                            email.SendEmail(str1, std.Email, "Notification");
                        }
                        else if (flag == 1)
                        {
                            SMS.SendSMS(str1, std.MobileNumber);
                        }
                        else
                        {
                            email.SendEmail(str1, std.Email, "Notification");
                            SMS.SendSMS(str1, std.MobileNumber);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

        }
        /// <summary>
        /// Uses the same template and flag rules as SendToAllStudents but is addressed to the
        /// father's email and mobile; the mother's name is used only as a placeholder value.
        /// </summary>
        internal void SendToAllParents(string message, int flag)
        {
            List<Student> lst = GetAllStudents();
            foreach (Student std in lst)
            {
                if ((flag == 1 ? std.FatherMobile : std.FatherEmail) != null)
                {
                    string str1 = message.Replace("{{parent.Name}}", std.FatherName);
                    str1 = str1.Replace("{{parent.email}}", std.FatherEmail);
                    str1 = str1.Replace("{{parent.mobile}}", std.FatherMobile);
                    str1 = str1.Replace("{{parent.mother.name}}", std.MotherName);
                    str1 = str1.Replace("{{parent.login_info}}", std.UserName);
                    str1 = str1.Replace("{{student.fullname}}", std.FirstName + " " + std.FourthName);
                    str1 = str1.Replace("{{student.rollnumber}}", std.Id + "");
                    str1 = str1.Replace("{{student.login_info}}", std.UserName);
                    try
                    {
                        if (flag == 0)
                        {
                            email.SendEmail(str1, std.FatherEmail, "Notification");
                        }
                        else if (flag == 1)
                        {
                            SMS.SendSMS(str1, std.FatherMobile);
                        }
                        else
                        {
                            email.SendEmail(str1, std.FatherEmail, "Notification");
                            SMS.SendSMS(str1, std.FatherMobile);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// This function is used to send Email to specific list of student
        /// </summary>
        /// <param name="message">message need to be sent</param>
        /// <param name="ids">ids of student to whom message needs to be sent</param>
        internal void SendStudentById(string message, string[] ids, int flag)
        {
            // Ids arrive as strings and are handled in array order, so a repeated id is messaged
            // again.
            for (int i = 0; i < ids.Length; i++)
            {
                // Convert.ToInt32 runs outside the try, so a non-numeric id throws FormatException
                // and stops the loop after earlier recipients have been sent; an unknown numeric
                // id is skipped by the null check.
                Student std = DB.Students.Find(Convert.ToInt32(ids[i]));
                if (std != null && (flag == 1 ? std.MobileNumber : std.Email) != null)
                {
                    string str = message.Replace("{{parent.Name}}", std.FatherName);
                    str = str.Replace("{{parent.email}}", std.FatherEmail);
                    str = str.Replace("{{parent.mobile}}", std.FatherMobile);
                    str = str.Replace("{{parent.mother.name}}", std.MotherName);
                    str = str.Replace("{{parent.login_info}}", std.UserName);
                    str = str.Replace("{{student.fullname}}", std.FirstName + " " + std.FourthName);
                    str = str.Replace("{{student.rollnumber}}", std.Id + "");
                    str = str.Replace("{{student.login_info}}", std.UserName);
                    try
                    {
                        if (flag == 0)
                        {
                            email.SendEmail(str, std.Email, "Notification");
                        }
                        else if (flag == 1)
                        {
                            SMS.SendSMS(str, std.MobileNumber);
                        }
                        else
                        {
                            email.SendEmail(str, std.Email, "Notification");
                            SMS.SendSMS(str, std.MobileNumber);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

        }
        /// <summary>
        /// Per-id version of SendToAllParents, with the same id conversion and skipping rules as
        /// SendStudentById.
        /// </summary>
        internal void SendParentById(string message, string[] ids, int flag)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                Student std = DB.Students.Find(Convert.ToInt32(ids[i]));
                if (std != null && (flag == 1 ? std.FatherMobile : std.FatherEmail) != null)
                {
                    string str = message.Replace("{{parent.Name}}", std.FatherName);
                    str = str.Replace("{{parent.email}}", std.FatherEmail);
                    str = str.Replace("{{parent.mobile}}", std.FatherMobile);
                    str = str.Replace("{{parent.mother.name}}", std.MotherName);
                    str = str.Replace("{{parent.login_info}}", std.UserName);
                    str = str.Replace("{{student.fullname}}", std.FirstName + " " + std.FourthName);
                    str = str.Replace("{{student.rollnumber}}", std.Id + "");
                    str = str.Replace("{{student.login_info}}", std.UserName);
                    try
                    {
                        if (flag == 0)
                        {
                            email.SendEmail(str, std.FatherEmail, "Notification");
                        }
                        else if (flag == 1)
                        {
                            SMS.SendSMS(str, std.FatherMobile);
                        }
                        else
                        {
                            email.SendEmail(str, std.FatherEmail, "Notification");
                            SMS.SendSMS(str, std.FatherMobile);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// This function is used to update class id of perticular students
        /// </summary>
        /// <param name="studentIdList">list of id of the students</param>
        /// <param name="classId">id of the class student wants to shift in to</param>
        internal void UpdateStudentClassById(List<int> studentIdList, int classId)
        {
            // The class name is looked up once and written with the id to every student, keeping
            // ClassId and the Class text consistent.
            string className = new ClassDB().GetClassNameById(classId);
            foreach (int id in studentIdList)
            {
                Student std = DB.Students.FirstOrDefault(x => x.Id == id);
                // Ids with no student are skipped without error.
                if (std == null)
                    continue;
                std.ClassId = classId;
                std.Class = className;
            }
            // One save at the end commits all moves together, along with any other pending changes
            // in this context; an empty list still calls it.
            DB.SaveChanges();
        }
        /// <summary>
        /// This function is used to get list of student based on there Grade
        /// </summary>
        /// <param name="Grade">Grade of the student</param>
        /// <returns></returns>
        internal List<Student> GetStudentByGrade(string Grade)
        {
            // Exact match on Grade, loading full rows.
            List<Student> lst = DB.Students.Where(x => x.Grade.Equals(Grade)).ToList<Student>();
            return lst;
        }
        /// <summary>
        /// This function is used to send email to specific grade student
        /// </summary>
        /// <param name="message">Message that should be sent</param>
        /// <param name="grades">Grades of the students to whom email needs to be sent</param>
        internal void SendByGrade(string message, string[] grades, int flag)
        {
            // Students are collected grade by grade, so listing a grade twice sends its students
            // two messages; the recipient check, placeholders and flag handling match
            // SendToAllStudents.
            for (int i = 0; i < grades.Length; i++)
            {
                List<Student> lst = GetStudentByGrade(grades[i]);
                foreach (Student std in lst)
                {
                    if ((flag == 1 ? std.MobileNumber : std.Email) != null)
                    {
                        string str = message.Replace("{{parent.Name}}", std.FatherName);
                        str = str.Replace("{{parent.email}}", std.FatherEmail);
                        str = str.Replace("{{parent.mobile}}", std.FatherMobile);
                        str = str.Replace("{{parent.mother.name}}", std.MotherName);
                        str = str.Replace("{{parent.login_info}}", std.UserName);
                        str = str.Replace("{{student.fullname}}", std.FirstName + " " + std.FourthName);
                        str = str.Replace("{{student.rollnumber}}", std.Id + "");
                        str = str.Replace("{{student.login_info}}", std.UserName);
                        try
                        {
                            if (flag == 0)
                            {
                                email.SendEmail(str, std.Email, "Notification");
                            }
                            else if (flag == 1)
                            {
                                SMS.SendSMS(str, std.MobileNumber);
                            }
                            else
                            {
                                email.SendEmail(str, std.Email, "Notification");
                                SMS.SendSMS(str, std.MobileNumber);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This function is used to get list of students based on class as a parameter 
        /// </summary>
        /// <param name="classId">class to which student belongs to</param>
        /// <returns>List of students with specific class Id</returns>
        internal List<Student> GetAllStudentsByClassId(int classId)
        {
            // Students with a null ClassId never match.
            List<Student> lst = DB.Students.Where(x => x.ClassId == classId).ToList<Student>();
            return lst;
        }


        /// <summary>
        /// This function is used to search Student on any parameter or combination of parameter
        /// </summary>
        /// <param name="student"> Student model</param>
        /// <returns>first matching student, or null</returns>
        internal Student SearchStudent(Student student)
        {
            // Starts from the whole table and narrows it with deferred filters; nothing runs until
            // ToList.
            var list = DB.Students.Select(x => x);
            // A non-zero Id is tried first and its match returned at once; if it has no match, the
            // Id filter stays in place, so the later filters can only end with null.
            if (student.Id != 0)
            {
                list = list.Where(x => x.Id == student.Id);
                if (list.ToList().Count > 0)
                {
                    return list.ToList()[0];
                }
            }
            // The text criteria are combined with AND and each is a substring match, e.g. UserName
            // "15008" finds "A.B_15008"; empty or null criteria are ignored.
            if (!string.IsNullOrEmpty(student.UserName))
            {
                list = list.Where(x => x.UserName.Contains(student.UserName));
            }
            if (!string.IsNullOrEmpty(student.FatherName))
            {
                list = list.Where(x => x.FatherName.Contains(student.FatherName));
            }
            if (!string.IsNullOrEmpty(student.Grade))
            {
                list = list.Where(x => x.Grade.Contains(student.Grade));
            }
            if (!string.IsNullOrEmpty(student.MobileNumber))
            {
                list = list.Where(x => x.MobileNumber.Contains(student.MobileNumber));
            }
            // Returns the first match in whatever order the database yields, since the query has
            // no ordering.
            if (list.ToList().Count > 0)
            {
                return list.ToList()[0];
            }
            return null;
        }

        /// <summary>
        /// Returns the UserName, not a display name, and First throws InvalidOperationException
        /// when no student has this Id.
        /// </summary>
        internal string GetStudentNameById(int studentId)
        {
            string str = DB.Students.Where(x => x.Id == studentId).Select(x => x.UserName).First();
            return str;
        }

        /// <summary>
        /// Parent details are stored on the student row, so the whole Student is returned; null
        /// when the Id is unknown.
        /// </summary>
        internal Student GetStudentsParent(int studentId)
        {
            return DB.Students.Find(studentId);
        }

        /// <summary>
        /// Same match as CheckStudent, but it returns the row itself, or null when either value
        /// differs.
        /// </summary>
        internal Student GetStudentByUserName(string UserName, string Password)
        {
            return DB.Students.FirstOrDefault(std => std.UserName.Equals(UserName) && std.Password.Equals(Password));
        }
    }
}
