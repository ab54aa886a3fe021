/*
 * Attaches validation to GradeFee through MetadataType: a title is required, and the amount must
 * be present and not negative, so 0 passes.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace SchoolManagementSystem.Models
{
    [MetadataType(typeof(GradeFeeMetaDeta))]
    public partial class GradeFee
    {
    }

    public class GradeFeeMetaDeta
    {
        [Required]
        public string Title
        {
            get;
            set;
        }
        [Required, Range(0.0, Double.MaxValue)]
        public double? Amount
        {
            get;
            set;
        }
    }
}
