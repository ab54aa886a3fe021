namespace SchoolManagementSystem.Models
{
}
