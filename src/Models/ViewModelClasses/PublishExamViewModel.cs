/*
 * Carries a published exam's name, batch name, publish id and status for display.
 */
using System.Web;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models.ViewModelClasses
{
    public class PublishExamViewModel
    {
        public string Name { get; set; }
        public string BatchName { get; set; }
        public int PublishId { get; set; }
        public int Status { get; set; }
    }
}
