-- Schema of the school database (SQLite): one table a Database1Entities entity set, with keys and foreign keys.
-- The start command and the tests make App_Data/School.db from this script when it is missing.

CREATE TABLE "Batches" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar
);
CREATE TABLE "Buses" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "DriverName" nvarchar,
    "ConductorName" nvarchar,
    "MaxNoOfStudents" int NOT NULL,
    "CurrentNoOfStudents" int,
    "GradeId" int,
    "RootId" int,
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id"),
    FOREIGN KEY ("RootId") REFERENCES "Routes" ("Id")
);
CREATE TABLE "BusStudents" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "StudentId" int NOT NULL,
    "BusId" int NOT NULL,
    "TransportFee" float,
    FOREIGN KEY ("BusId") REFERENCES "Buses" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "Classes" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "GradeId" int,
    "ClassName" nvarchar,
    "Section" nvarchar,
    "BatchId" int,
    "CurrentStudentCount" int,
    FOREIGN KEY ("BatchId") REFERENCES "Batches" ("Id")
);
CREATE TABLE "ClassSubjectTeachers" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ClassId" int,
    "TeacherId" int,
    "SubjectId" int,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id"),
    FOREIGN KEY ("TeacherId") REFERENCES "Employees" ("Id"),
    FOREIGN KEY ("SubjectId") REFERENCES "Subjects" ("Id")
);
CREATE TABLE "Employees" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "FullName" nvarchar,
    "DateOfJoining" datetime,
    "DateOfBirth" datetime,
    "Gender" nvarchar,
    "Religion" nvarchar,
    "Qulification" nvarchar,
    "TotalExperienceYears" int,
    "TotalExperienceMonths" int,
    "PassportNumber" nvarchar,
    "PassportExpiry" datetime,
    "Nationality" nvarchar,
    "IqamaNo" int,
    "IqamaExpiry" datetime,
    "Address1" nvarchar,
    "Address2" nvarchar,
    "City" nvarchar,
    "Country" nvarchar,
    "HomePhone" nvarchar,
    "MobileNumber" nvarchar,
    "Email" nvarchar,
    "UserName" nvarchar,
    "Password" nvarchar,
    "Status" int,
    "Category" nvarchar
);
CREATE TABLE "EmployeeAttendences" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "EmployeeId" int NOT NULL,
    "Date" datetime NOT NULL,
    "Attendance" nvarchar,
    FOREIGN KEY ("EmployeeId") REFERENCES "Employees" ("Id")
);
CREATE TABLE "EmployeeLeaves" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "EmployeeId" int NOT NULL,
    "LeaveStart" datetime NOT NULL,
    "LeaveEnd" datetime NOT NULL,
    "Status" bit,
    "StatusDiscription" nvarchar,
    "Reason" nvarchar,
    "Discription" nvarchar,
    FOREIGN KEY ("EmployeeId") REFERENCES "Employees" ("Id")
);
CREATE TABLE "Exams" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "BatchId" int,
    "GradeId" int,
    "StartDate" datetime,
    "EndDate" datetime,
    "Type" nvarchar,
    FOREIGN KEY ("BatchId") REFERENCES "Batches" ("Id"),
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id")
);
CREATE TABLE "ExamGroupSubjects" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "BigName" nvarchar,
    "ExamId" int,
    FOREIGN KEY ("ExamId") REFERENCES "Exams" ("Id")
);
CREATE TABLE "ExamPublsihs" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ClassId" int,
    "ExamId" int,
    "BatchId" int,
    "Publsih" int,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id"),
    FOREIGN KEY ("ExamId") REFERENCES "Exams" ("Id"),
    FOREIGN KEY ("BatchId") REFERENCES "Batches" ("Id")
);
CREATE TABLE "Grades" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "MaxStudents" int,
    "CurrentStudentCount" int
);
CREATE TABLE "GradeFees" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "GradeId" int,
    "Title" nvarchar,
    "Amount" float,
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id")
);
CREATE TABLE "GradeSubjects" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "SubjectId" int,
    "GradeId" int,
    "LecsPerWeek" int NOT NULL,
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id"),
    FOREIGN KEY ("SubjectId") REFERENCES "Subjects" ("Id")
);
CREATE TABLE "GroupSubjects" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "GroupId" int,
    "SubjectName" nvarchar,
    "SubjectId" int,
    "Weight" float,
    "Status" int,
    FOREIGN KEY ("GroupId") REFERENCES "ExamGroupSubjects" ("Id"),
    FOREIGN KEY ("SubjectId") REFERENCES "Subjects" ("Id")
);
CREATE TABLE "Headings" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "GradeHeading" nvarchar,
    "GradeColor" nvarchar,
    "GradeStatus" int,
    "CreditHoursHeading" nvarchar,
    "CreditHoursColor" nvarchar,
    "CreditHoursStatus" int,
    "TermworkHeading" nvarchar,
    "TermworkColor" nvarchar,
    "TermworkStatus" int,
    "TermworkTotalHeading" nvarchar,
    "TermworkTotalColor" nvarchar,
    "TermworkTotalStatus" int,
    "ExamsHeading" nvarchar,
    "ExamsColor" nvarchar,
    "ExamsStatus" int,
    "ExamsTotalHeading" nvarchar,
    "ExamsTotalColor" nvarchar,
    "ExamsTotalStatus" int,
    "QuarterTotalHeading" nvarchar,
    "QuarterTotalColor" nvarchar,
    "QuarterTotalStatus" int,
    "QuarterPercentageHeading" nvarchar,
    "QuarterPercentageColor" nvarchar,
    "QuarterPercentageStatus" int,
    "EvaluationHeading" nvarchar,
    "EvaluationColor" nvarchar,
    "EvaluationStatus" int,
    "ExamId" int,
    FOREIGN KEY ("ExamId") REFERENCES "Exams" ("Id")
);
CREATE TABLE "InventoryCategories" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "CategoryName" nvarchar
);
CREATE TABLE "InventoryItems" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ItemName" nvarchar,
    "ItemCategory" int NOT NULL,
    "GradeId" int,
    "PurchasedPrice" float NOT NULL,
    "SalePrice" float NOT NULL,
    "Quantity" int NOT NULL,
    "UniformSize" nvarchar,
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id"),
    FOREIGN KEY ("ItemCategory") REFERENCES "InventoryCategories" ("Id")
);
CREATE TABLE "InventoryOrders" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "StudentId" int NOT NULL,
    "ItemId" int,
    "PackageId" int,
    "OrderStatus" nvarchar,
    "Payment" float,
    "OrderDate" datetime,
    FOREIGN KEY ("ItemId") REFERENCES "InventoryItems" ("Id"),
    FOREIGN KEY ("PackageId") REFERENCES "InventoryPackages" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "InventoryPackages" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ItemList" nvarchar,
    "ItemPriceList" nvarchar,
    "GradeId" int NOT NULL,
    "PackageName" nvarchar,
    "PackagePrice" float NOT NULL,
    "TotalPrice" float NOT NULL,
    FOREIGN KEY ("GradeId") REFERENCES "Grades" ("Id")
);
CREATE TABLE "MarksFormats" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "TotalMarks" float,
    "PassingP" float,
    "Type" nvarchar,
    "ExamId" int,
    FOREIGN KEY ("ExamId") REFERENCES "Exams" ("Id")
);
CREATE TABLE "Routes" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "StartPoint" nvarchar,
    "EndPoint" nvarchar
);
CREATE TABLE "Students" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Quater" int,
    "DateOfJoining" datetime,
    "FirstName" nvarchar,
    "SecondName" nvarchar,
    "ThirdName" nvarchar,
    "FourthName" nvarchar,
    "ArabicFirstName" nvarchar,
    "ArabicSecondName" nvarchar,
    "ArabicThirdName" nvarchar,
    "ArabicFourthName" nvarchar,
    "PassportNumber" nvarchar,
    "PassportExpiry" datetime,
    "IqamaNo" int,
    "IqamaExpiry" datetime,
    "Grade" nvarchar,
    "GradeId" int,
    "Class" nvarchar,
    "ClassId" int,
    "DateOfBirth" datetime,
    "PlaceOfBirth" nvarchar,
    "Gender" nvarchar,
    "Nationality" nvarchar,
    "Language" nvarchar,
    "Religion" nvarchar,
    "Address1" nvarchar,
    "Address2" nvarchar,
    "City" nvarchar,
    "Country" nvarchar,
    "HomePhone" nvarchar,
    "MobileNumber" nvarchar,
    "Email" nvarchar,
    "Weight" int,
    "Height" int,
    "BloodGroup" int,
    "Disability" nvarchar,
    "SpeicialNeeds" nvarchar,
    "PreviousInstitue" nvarchar,
    "PassingYear" int,
    "TotalMarks" int,
    "ObtainedMarks" int,
    "EmergencyName" nvarchar,
    "EmergencyMobile_" nvarchar,
    "EmergencyPhone" nvarchar,
    "EmergencyEmail" nvarchar,
    "FatherName" nvarchar,
    "FatherIqamaNumber" nvarchar,
    "FatherIqamaExpiry" datetime,
    "FatherMobile" nvarchar,
    "FatherEmail" nvarchar,
    "MotherName" nvarchar,
    "MotherMobile" nvarchar,
    "MotherEmail" nvarchar,
    "UserName" nvarchar,
    "Password" nvarchar,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id")
);
CREATE TABLE "StudentAttendences" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "StudentId" int NOT NULL,
    "ClassId" int NOT NULL,
    "Date" datetime NOT NULL,
    "Attendance" nvarchar,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "StudentGradeFees" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "StudentId" int,
    "GradeFeeId" int,
    "RemainingAmount" float,
    "Mode" nvarchar,
    "Paid" float,
    "Discount" float,
    "DueDate" datetime,
    FOREIGN KEY ("GradeFeeId") REFERENCES "GradeFees" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "StudentInvoices" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "StudentId" int NOT NULL,
    "Date" datetime,
    "StudentName" nvarchar,
    "Paid" float,
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "StudentLeaves" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ClassId" int NOT NULL,
    "StudentId" int NOT NULL,
    "LeaveStart" datetime NOT NULL,
    "LeaveEnd" datetime NOT NULL,
    "Status" bit,
    "StatusDiscription" nvarchar,
    "Reason" nvarchar,
    "Discription" nvarchar,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "StudentMarks" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "MarkFormatId" int,
    "StudentId" int,
    "SubjectId" int,
    "PerformanceReport" nvarchar,
    "Marks" int,
    "ClassId" int,
    FOREIGN KEY ("ClassId") REFERENCES "Classes" ("Id"),
    FOREIGN KEY ("MarkFormatId") REFERENCES "MarksFormats" ("Id"),
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id"),
    FOREIGN KEY ("SubjectId") REFERENCES "Subjects" ("Id")
);
CREATE TABLE "StudentSpecificFees" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Type" nvarchar,
    "Amount" float,
    "RemainingAmount" float,
    "Mode" nvarchar,
    "Paid" float,
    "StudentId" int NOT NULL,
    "DueDate" datetime,
    FOREIGN KEY ("StudentId") REFERENCES "Students" ("Id")
);
CREATE TABLE "Subjects" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar,
    "Code" nvarchar
);

-- The first user: signs in as admin / admin (README).
INSERT INTO "Employees" ("FullName", "Gender", "UserName", "Password", "Status", "Category") VALUES ('Administrator', 'Male', 'admin', 'admin', 1, 'Admin');
