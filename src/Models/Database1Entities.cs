/*
 * Gives the rest of the models one Entity Framework context. It opens the database through the
 * connection string entry named Database1Entities and exposes one DbSet per table. Each DB helper
 * class creates its own instance, so changes tracked by one helper are not seen by another until
 * saved. The context never builds its model from the classes in code. If EF tries to do that,
 * OnModelCreating throws.
 */
namespace SchoolManagementSystem.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class Database1Entities : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF look up this key only in the application's configuration file.
        /// If the entry is missing, creating the context fails.
        /// </summary>
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Thrown only when EF would build the model by Code First, which stops it from
            // guessing a mapping that differs from the existing database.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Each DbSet is a queryable table. Add and Remove on it only stage changes until
        /// SaveChanges runs.
        /// </summary>
        public DbSet<Batch> Batches { get; set; }
        public DbSet<Bus> Buses { get; set; }
        public DbSet<BusStudent> BusStudents { get; set; }
        public DbSet<Class> Classes { get; set; }
        public DbSet<ClassSubjectTeacher> ClassSubjectTeachers { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<EmployeeAttendence> EmployeeAttendences { get; set; }
        public DbSet<EmployeeLeave> EmployeeLeaves { get; set; }
        public DbSet<Exam> Exams { get; set; }
        public DbSet<ExamGroupSubject> ExamGroupSubjects { get; set; }
        public DbSet<ExamPublsih> ExamPublsihs { get; set; }
        public DbSet<Grade> Grades { get; set; }
        public DbSet<GradeFee> GradeFees { get; set; }
        public DbSet<GradeSubject> GradeSubjects { get; set; }
        public DbSet<GroupSubject> GroupSubjects { get; set; }
        public DbSet<Heading> Headings { get; set; }
        public DbSet<InventoryCategory> InventoryCategories { get; set; }
        public DbSet<InventoryItem> InventoryItems { get; set; }
        public DbSet<InventoryOrder> InventoryOrders { get; set; }
        public DbSet<InventoryPackage> InventoryPackages { get; set; }
        public DbSet<MarksFormat> MarksFormats { get; set; }
        public DbSet<Route> Routes { get; set; }
        public DbSet<Student> Students { get; set; }
        public DbSet<StudentAttendence> StudentAttendences { get; set; }
        public DbSet<StudentGradeFee> StudentGradeFees { get; set; }
        public DbSet<StudentInvoice> StudentInvoices { get; set; }
        public DbSet<StudentLeave> StudentLeaves { get; set; }
        public DbSet<StudentMark> StudentMarks { get; set; }
        public DbSet<StudentSpecificFee> StudentSpecificFees { get; set; }
        public DbSet<Subject> Subjects { get; set; }
    }
}
