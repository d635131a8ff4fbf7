/*
 * Records daily entries of several kinds (mobile load, JazzCash, cards, SIM cards and other
 * product purchases) and returns them filtered by date. Each kind uses the same pair: an Add
 * action stores the posted entity and returns "1", and a Get action parses a date string and
 * returns rows whose Date equals it exactly. Page actions render a view only when
 * Session["username"] is set and otherwise redirect to login. The JSON actions return an empty
 * string in that case. One database context is shared by all actions of a controller instance and
 * disposed with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dravelin.Models;
using Newtonsoft.Json;


namespace Dravelin.Controllers
{
    public class PurchasesController : Controller
    {
        MobiDBEntities db = new MobiDBEntities();

        public ActionResult PurchaseLoad()
        {
            if (Session["username"]  != null)
            {
                return View();
            }
            return Redirect("/Home/Login");
        }

        public ActionResult JazzCash()
        {
            if(Session["username"] != null)
            {
                return View();
            }
            return Redirect("/Home/Login");
        }

        /// <summary>
        /// A null obj or a missing session leaves data empty and saves nothing.
        /// </summary>
        public JsonResult AddBalance(MobileLoad obj)
        {
            string data = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.MobileLoads.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The full type name separates the entity from this controller's JazzCash action method.
        /// </summary>
        public JsonResult AddJazCash(Dravelin.Models.JazzCash obj)
        {
            string data = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.JazzCashes.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetJazCash(string date)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            // Convert.ToDateTime parses with the current culture and throws on unparsable text; a
            // null date becomes DateTime.MinValue.
            var Date = Convert.ToDateTime(date);
            // Equality compares the whole stored value, so a date parsed without a time means
            // midnight, and a row stored with a later time of day is not returned.
            var Loads = (from x in db.JazzCashes where x.Date == Date select x).ToList();
            return Json(Loads, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetLoad(string date)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            var Date = Convert.ToDateTime(date);
            var Loads = (from x in db.MobileLoads where x.Date == Date select x).ToList();
            return Json(Loads, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Cards()
        {
            if (Session["username"] != null)
            {
                return View();
            }
            return Redirect("/Home/Login");
        }

        public JsonResult AddCards(Card obj)
        {
            string data = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.Cards.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCards(string date, string ctype)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            var Date = Convert.ToDateTime(date);
            // A row must match both the Date and a CardType equal to ctype.
            var Cards = (from x in db.Cards where x.Date == Date && x.CardType.Equals(ctype) select x).ToList();
            return Json(Cards, JsonRequestBehavior.AllowGet);
        }


        public ActionResult SimCards()
        {
            if (Session["username"] != null)
            {
                return View();
            }
            return Redirect("/Home/Login");
        }

        public JsonResult AddSimCards(SIM obj)
        {
            string data = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.SIMs.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSimCards(string date, string stype)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            var Date = Convert.ToDateTime(date);
            // Same filtering as GetCards, with SimType in place of CardType.
            var Cards = (from x in db.SIMs where x.Date == Date && x.SimType.Equals(stype) select x).ToList();
            return Json(Cards, JsonRequestBehavior.AllowGet);
        }

        public ActionResult PurchaseProducts()
        {
            if(Session["username"] != null)
            {
                // Loads every product for the view, with no filtering.
                List<Product> products = (from x in db.Products select x).ToList();         
                return View(products);
            }
            return Redirect("/Home/Login");
        }

        public JsonResult AddOtherPurchases(Purchase obj)
        {
            string data = String.Empty;
            if(obj != null && Session["username"] != null)
            {
                db.Purchases.Add(obj);
                db.SaveChanges();
                data = "1";
            }
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetOtherPurchases(string date, string pid)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
           
           
            // Both values are parsed before the query, so unparsable pid or date text throws
            // instead of returning an empty result.
            int id = Convert.ToInt32(pid);
            DateTime Date = Convert.ToDateTime(date);
            var Purchases = (from x in db.Purchases where x.Date == Date && x.ProductId == id select x).ToList();
            // Json.NET skips reference loops, so entities that refer back to each other can still
            // be written. The resulting string is then passed to Json, and the client receives a
            // JSON string that holds this JSON text.
            string data = JsonConvert.SerializeObject(Purchases, Formatting.None,
                new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                }); 

            return Json(data, JsonRequestBehavior.AllowGet);
             
            
        }

        /// <summary>
        /// Releases the context only on explicit disposal; base.Dispose still runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) db.Dispose();
            base.Dispose(disposing);
        }

    }
}
