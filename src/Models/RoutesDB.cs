/*
 * Adds, edits, deletes and lists routes through one context per instance and saves each change at
 * once. It also turns the route list into dropdown entries that carry the route id as their text
 * value.
 */
using SchoolManagementSystem.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace SchoolManagementSystem.Models
{
    public class RoutesDB
    {
        Database1Entities DB = new Database1Entities();
        public void AddNewRoute(Route route)
        {
            DB.Routes.Add(route);
            DB.SaveChanges();
        }
        public List<Route> GetAllRoutes()
        {
            return DB.Routes.Select(x => x).ToList();
        }

        /// <summary>
        /// Entries keep the order of the route list, so a route with id 4 named "North" becomes
        /// Text "North" and Value "4".
        /// </summary>
        public List<SelectListItem> GetRouteSelectList()
        {
            var list = GetAllRoutes();

            var selectList = new List<SelectListItem>();

            foreach (var item in list)
            {
                selectList.Add(new SelectListItem
                    {
                        Text = item.Name,
                        Value = "" + item.Id
                    });
            }

            return selectList;
        }

        internal string GetRouteNameById(int routeId)
        {
            return DB.Routes.Find(routeId).Name;
        }

        internal Route GetRouteById(int id)
        {
            return DB.Routes.Find(id);
        }

        /// <summary>
        /// Returns false without saving when the id is unknown; otherwise the three fields are
        /// copied onto the tracked row, saved, and true is returned.
        /// </summary>
        internal bool EditRoute(Route route)
        {
            var temp = DB.Routes.Find(route.Id);
            if (temp == null)
            {
                return false;
            }
            temp.Name = route.Name;
            temp.StartPoint = route.StartPoint;
            temp.EndPoint = route.EndPoint;
            DB.SaveChanges();
            return true;
        }

        internal void DeleteRoute(int routeId)
        {
            DB.Routes.Remove(DB.Routes.Find(routeId));
            DB.SaveChanges();
        }
    }
}
