/*
 * Tests adding and editing subjects and batches through the admin forms on the shared Site, and
 * reads each new row's id back with SQL so the edit can be posted.
 */
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class SubjectBatchTests
    {
        readonly Site site;

        public SubjectBatchTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SubjectAddedIsListedAndItsEditShows()
        {
            var admin = site.Admin();
            // Adding "CreateAndNew" keeps the admin on the add form with a confirmation. Without
            // it, the same post sends the admin to the subject list instead, as the next request
            // shows.
            string form = admin.Post("/Admin/AddSubject", "Name", "Geology", "Code", "GE1", "CreateAndNew", "Create and new");
            Assert.Equal("/Admin/AddSubject", admin.Url);
            Assert.Contains("New subject added", form);

            string list = admin.Post("/Admin/AddSubject", "Name", "Botany", "Code", "BO1");
            Assert.Equal("/Admin/ListAllSubjects", admin.Url);
            Assert.Contains("<td>Geology</td><td>GE1</td>", list);
            string id = site.Sql("SELECT Id FROM Subjects WHERE Name = 'Botany';");

            // Renames the Botany row by its id. The DoesNotContain check below shows the row was
            // changed in place rather than added alongside.
            list = admin.Post("/Admin/EditSubject", "Id", id, "Name", "Zoology", "Code", "ZO1");
            Assert.Contains("<td>Zoology</td><td>ZO1</td>", list);
            Assert.DoesNotContain("Botany", list);
        }

        [Fact]
        public void BatchAddedIsListedAndItsEditReturnsToTheList()
        {
            var admin = site.Admin();
            string list = admin.Post("/Admin/AddBatch", "Name", "Batch 2031");
            Assert.Contains("<td>Batch 2031</td>", list);
            string id = site.Sql("SELECT Id FROM Batches WHERE Name = 'Batch 2031';");

            // The batch edit ends on /Admin/ListAllBatch, so the returned page is the updated
            // list.
            list = admin.Post("/Admin/EditBatch", "Id", id, "Name", "Batch 2032");
            Assert.Equal("/Admin/ListAllBatch", admin.Url);
            Assert.Contains("<td>Batch 2032</td>", list);
        }
    }
}
