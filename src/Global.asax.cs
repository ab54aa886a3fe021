/*
 * Sets up URL routing once, when the web application starts.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace SchoolManagementSystem
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // With this route, /Admin/EditInventoryItem/5 calls EditInventoryItem with id 5;
            // requests for ".axd" handlers are left unrouted.
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
