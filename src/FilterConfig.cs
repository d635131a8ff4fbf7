/*
 * Adds HandleErrorAttribute as the only global MVC filter, so it applies to every MVC action.
 */
using System.Web;
using System.Web.Mvc;

namespace Dravelin
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
