/*
 * Tests buses, routes and allotting a bus to a student. The admin-form helpers chain together:
 * Grade inserts a grade with SQL, Route posts a route, and Bus posts a bus tied to both, each
 * returning the new id found by name. The last test skips the web pages and calls BusesDB and
 * StudentBusDB directly on a fresh database.
 */
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class TransportTests
    {
        readonly Site site;

        public TransportTests(Site site)
        {
            this.site = site;
        }

        string Grade(string name)
        {
            // Creates the grade with SQL because the bus form needs an existing grade id.
            // MaxStudents is set to 30, and last_insert_rowid() gives back the new id.
            return site.Sql("INSERT INTO Grades (Name, MaxStudents) VALUES ('" + name + "', 30); SELECT last_insert_rowid();");
        }

        string Route(Client admin, string name)
        {
            admin.Post("/Admin/AddNewRoute", "Name", name, "StartPoint", "Gate", "EndPoint", "Town");
            return site.Sql("SELECT Id FROM Routes WHERE Name = '" + name + "';");
        }

        string Bus(Client admin, string name, string gradeId, string routeId)
        {
            // The route id is sent in the field named "RootId". A new bus is expected to list a
            // maximum of 40 and a current count of 0.
            string page = admin.Post("/Admin/AddNewBus", "Name", name, "DriverName", "Dan", "ConductorName", "Cal", "MaxNoOfStudents", "40", "GradeId", gradeId, "RootId", routeId);
            Assert.Contains("New bus Added", page);
            return site.Sql("SELECT Id FROM Buses WHERE Name = '" + name + "';");
        }

        [Fact]
        public void BusAddedIsListedWithItsRouteAndGrade()
        {
            var admin = site.Admin();
            Bus(admin, "Bus T1", Grade("Grade T1"), Route(admin, "Route T1"));

            string list = admin.Get("/Admin/ListAllBuses");
            // The columns read name, driver, conductor, maximum 40, current count 0, then the
            // grade and route names, which shows the ids were resolved to names.
            Assert.Contains("<td>Bus T1</td><td>Dan</td><td>Cal</td><td>40</td><td>0</td><td>Grade T1</td><td>Route T1</td>", list);
        }

        [Fact]
        public void RouteListsOnlyItsOwnBuses()
        {
            var admin = site.Admin();
            string grade = Grade("Grade T2");
            string route = Route(admin, "Route T2a");
            Bus(admin, "Bus T2a", grade, route);
            Bus(admin, "Bus T2b", grade, Route(admin, "Route T2b"));

            string list = admin.Get("/Admin/ViewAllBusesInRoute/" + route);
            Assert.Contains("<td>Bus T2a</td>", list);
            Assert.DoesNotContain("Bus T2b", list);
        }

        [Fact]
        public void AllotmentRaisesTheBusCountAndAddsTheTransportFee()
        {
            var admin = site.Admin();
            string grade = Grade("Grade T3");
            string bus = Bus(admin, "Bus T3", grade, Route(admin, "Route T3"));
            string student = site.Sql("INSERT INTO Students (FirstName, UserName, Grade, GradeId) VALUES ('Tariq', 'tariq3', 'Grade T3', " + grade + "); SELECT last_insert_rowid();");

            // Searching by student id forwards the admin to the allotment page. That page offers
            // the buses of the student's grade, so "Bus T3" appears.
            string page = admin.Post("/Admin/SearchStudentForBus", "Id", student);
            Assert.Equal("/Admin/AllotBusToStudent", admin.Url);
            Assert.Contains("Bus T3", page);
            // Opening the allotment page directly, with no prior search, sends the admin back to
            // the search page.
            admin.Get("/Admin/AllotBusToStudent");
            Assert.Equal("/Admin/SearchStudentForBus", admin.Url);
            page = admin.Post("/Admin/AllotBusToStudent", "StudentId", student, "BusId", bus, "TransportFee", "150");
            Assert.Contains("Bus Alloted To Student", page);

            // After one allotment the bus's current count moves from 0 to 1.
            Assert.Contains("<td>40</td><td>1</td><td>Grade T3</td>", admin.Get("/Admin/ListAllBuses"));
            // Allotting a bus also records a "Transport Fee" row for the student, with the posted
            // 150 as the amount remaining, read back as "150.0".
            Assert.Equal("Transport Fee|150.0", site.Sql("SELECT Type, RemainingAmount FROM StudentSpecificFees WHERE StudentId = " + student + ";"));
        }

        [Fact]
        public void AStudentHoldsOneBusAllotmentOnly()
        {
            // Starts from a fresh database because this test uses the data classes directly rather
            // than going through the site.
            TestDatabase.Fresh();
            var db = new Database1Entities();
            var student = db.Students.Add(new Student { FirstName = "Huda" });
            db.SaveChanges();
            var first = new Bus { Name = "One", MaxNoOfStudents = 10 };
            var second = new Bus { Name = "Two", MaxNoOfStudents = 10 };
            // The test depends on AddNewBus filling in first.Id and second.Id, since both are used
            // in the allotments below.
            new BusesDB().AddNewBus(first);
            new BusesDB().AddNewBus(second);

            Assert.True(new StudentBusDB().AllotBusToStudent(new BusStudent { StudentId = student.Id, BusId = first.Id, TransportFee = 100 }));
            // A second allotment for the same student returns false. The checks below show it
            // raised no count and added no BusStudents row.
            Assert.False(new StudentBusDB().AllotBusToStudent(new BusStudent { StudentId = student.Id, BusId = second.Id, TransportFee = 100 }));

            var buses = new BusesDB();
            Assert.Equal(1, buses.GetBusById(first.Id).CurrentNoOfStudents);
            Assert.Equal(0, buses.GetBusById(second.Id).CurrentNoOfStudents);
            Assert.Single(new Database1Entities().BusStudents.Where(b => b.StudentId == student.Id));

            // A bus whose count was never set counts its first student as one.
            var unset = db.Buses.Add(new Bus { Name = "Three", MaxNoOfStudents = 10 });
            // The bus is saved through the context, not AddNewBus, so CurrentNoOfStudents is never
            // set before AddNewStudent runs.
            db.SaveChanges();
            new BusesDB().AddNewStudent(unset.Id);
            Assert.Equal(1, new BusesDB().GetBusById(unset.Id).CurrentNoOfStudents);
        }
    }
}
