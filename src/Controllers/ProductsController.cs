/*
 * Lists products for signed-in users and adds or deletes them through JSON endpoints. Every action
 * first checks Session["username"], which is set by HomeController's login; the page action
 * redirects to the login page when it is missing. The JSON endpoints return the string "1" on
 * success and an empty string otherwise, including when no one is signed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dravelin.Models;



namespace Dravelin.Controllers
{
    public class ProductsController : Controller
    {
        MobiDBEntities db = new MobiDBEntities();

        public ActionResult AddProduct()
        {
           
           
            if (Session["username"] != null )
            {
                // Loads every product with no filtering.
                List<Product> Pro = (from pro in db.Products select pro).ToList();
                return View(Pro);
            }         
            return Redirect("/Home/Login");
        }

        public JsonResult AddProducts(Product obj)
        {
            string data = string.Empty;
            if(obj != null && Session["username"] != null)
            {
                // Model binding fills obj from the request, and it is stored as posted.
                db.Products.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data,JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult DeleteProduct(string id)
        {
            string data = string.Empty;
            if(id != null && Session["username"] != null)
            {
                // Convert.ToInt32 throws on non-numeric text; a numeric id with no matching row
                // just leaves data empty.
                int Id = Convert.ToInt32(id);
                var product = db.Products.Where(x => x.Id == Id).FirstOrDefault();
                if (product != null)
                {
                    db.Products.Remove(product);
                    db.SaveChanges();
                    data = "1";
                }
            }
            return Json(data,JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Releases the context only on explicit disposal; base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) db.Dispose();
            base.Dispose(disposing);
        }

	
	}
}
