/*
 * Runs once at application start. It registers areas, Web API, global filters and MVC routes, then
 * uses a short-lived context so EnsureCreated creates the database if it is missing.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Dravelin
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            WebApiConfig.Register(System.Web.Http.GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            using (var db = new Models.MobiDBEntities())
            {
                db.Database.EnsureCreated();
            }
        }
    }
}
