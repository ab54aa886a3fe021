/*
 * Validation attributes for package input: the grade id must be at least 1, a name is required,
 * and the package price and total price may be zero but not negative.
 */
using System.ComponentModel.DataAnnotations;


namespace SchoolManagementSystem.Models
{
    public class InventoryPackageMetaData
    {
        [Required, Range(1,int.MaxValue)]
        public int GradeId
        {
            get;
            set;
        }
        [Required]
        public string PackageName
        {
            get;
            set;
        }
        [Required, Range(0, double.MaxValue)]
        public double PackagePrice
        {
            get;
            set;
        }
        [Required, Range(0, double.MaxValue)]
        public double TotalPrice
        {
            get;
            set;
        }
    }
}
