/*
 * Carries one class's grade, section, batch and exam identifiers, with the names needed for
 * display and an integer publish flag for that exam and class.
 */
namespace SchoolManagementSystem.Models
{
    public class ClassGradeBatchViewModel
    {
        public int GradeId { get; set; }
        public string GradeName { get; set; }
        public int ClassId { get; set; }
        public string ClassName { get; set; }
        public string Section { get; set; }
        public int BatchId { get; set; }
        public string BatchName { get; set; }
        public int ExamId { get; set; }
        public int Publish { get; set; }
    }
}
