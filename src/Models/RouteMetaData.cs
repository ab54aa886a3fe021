/*
 * Makes Route's name, start point and end point required by linking the partial Route class to
 * RouteMetaData through MetadataType.
 */
using System.ComponentModel.DataAnnotations;

namespace SchoolManagementSystem.Models
{
    [MetadataType(typeof(RouteMetaData))]
    public partial class Route
    {

    }

    public class RouteMetaData
    {
        
        [Required]
        public string Name
        {
            get;
            set;
        }
        [Required]
        public string StartPoint
        {
            get;
            set;
        }
        [Required]
        public string EndPoint
        {
            get;
            set;
        }

       

    }

}
