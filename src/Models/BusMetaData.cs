/*
 * Declares validation for bus input: every field is required, and GradeId and RootId must also be
 * at least 1, so an id that is left empty or set to 0 fails.
 */
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    public class BusMetaData
    {
        [Required]
        public string Name
        {
            get;
            set;
        }
        [Required]
        public string DriverName
        {
            get;
            set;
        }
        [Required]
        public string ConductorName
        {
            get;
            set;
        }
        [Required]
        public int MaxNoOfStudents
        {
            get;
            set;
        }
        /// <summary>
        /// Being nullable lets a missing id reach Required as null instead of defaulting to 0;
        /// Range then rejects 0 and negatives.
        /// </summary>
        [Required, Range(1, int.MaxValue)]
        public int? GradeId
        {
            get;
            set;
        }
        [Required, Range(1, int.MaxValue)]
        public int? RootId
        {
            get;
            set;
        }
    }
}
