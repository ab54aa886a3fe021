/*
 * Carries one group's name and id, BigName, and one GroupSubject for display.
 */
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GroupSubjectViewModel
    {
        public string GroupName { get; set; }
        public int GroupId { get; set; }
        public string BigName { get; set; }
        public GroupSubject subjects { get; set; }
    }
}
