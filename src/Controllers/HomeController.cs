/*
 * Handles sign-in and sign-out by keeping the signed-in user's name, id and role in session state;
 * the other controllers check the "username" key before they serve anything. ValidLogin checks the
 * posted credentials against stored users. When the user table is empty, it instead creates the
 * first account as an Admin from whatever was posted. Logout clears the same session keys that
 * ValidLogin sets.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dravelin.Models;
using Dravelin.ViewModels;


namespace Dravelin.Controllers
{
    public class HomeController : Controller
    {
        
        /// <summary>
        /// One context per controller instance, released in Dispose.
        /// </summary>
        MobiDBEntities db = new MobiDBEntities();
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Login()
        {
            return View();
        }

        public ActionResult ValidLogin(UserInfoViewModel obj)
        {
            // With no users at all, the else branch turns this first login into account creation
            // rather than a credential check.
            if (db.UserInfoes.Any()  )
            {
                // The username filter runs in the database, but AsEnumerable moves the HasPassword
                // check into memory, since a C# method cannot be translated to SQL; the first
                // matching row wins.
                var check = db.UserInfoes.Where(x => x.Username.Equals(obj.Username)).AsEnumerable().Where(x => x.HasPassword(obj.Password)).FirstOrDefault();
                if(check != null)
                {
                    Session["username"] = check.Username;
                    Session["userid"] = check.Id;
                    Session["userrole"] = check.UserRole;
                    // Session["Admin"] is set only for the Admin role, so its presence alone marks
                    // an admin session.
                    if(check.UserRole == "Admin")
                    {
                        Session["Admin"] = check.Username;
                    }
                    return Redirect("/User/Users");
                }
                else if(check == null)
                {
                    ViewBag.Error = "Invalid Credentials !";
                    return View("Login");
                }
                

            }
            else
            {
                var user = new UserInfo();
                user.Username = obj.Username;
                user.Password = UserInfo.HashPassword(obj.Password);
                user.UserRole = "Admin";
                user.Email = "admin@mobileshop.example";
                user.UpdatedDate = DateTime.Now;
                db.UserInfoes.Add(user);
                db.SaveChanges();
                // This path sets only "username", not the user id or role keys.
                Session["username"] = obj.Username;
                return Redirect("/User/Users");
            }
          
            return View();
            
        }

        public ActionResult Logout()
        {
            // Clears every key that ValidLogin can set.
            Session["username"] = null;
            Session["userid"] = null;
            Session["userrole"] = null;
            Session["Admin"] = null;
            return Redirect("/Home/Login");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) db.Dispose();
            base.Dispose(disposing);
        }

    }
}
