using System.Web;

namespace SchoolManagementSystem.Models
{
    public class SubjectTeacherViewModel
    {
        /// <summary>
        /// Creates a database context for every view model instance although no member here uses
        /// it.
        /// </summary>
        Database1Entities DB = new Database1Entities();

        /// <summary>
        /// Nullable because a subject-teacher row may have no class.
        /// </summary>
        public int? ClassId { get; set; }

        public string SubjectName { get; set; }

        public string TeacherName { get; set; }
        public string TeacherEmail { get; set; }
        public string TeacherMobile { get; set; }

        public int Id { get; set; }

    }
}
