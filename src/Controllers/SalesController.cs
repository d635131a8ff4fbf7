/*
 * Serves the sales pages and their AJAX endpoints for distributor product sales and Mobicash
 * records, all through one database context held by the controller. Most actions first check
 * Session["username"]. Without it, pages redirect to /Home/Login and JSON actions answer with an
 * empty string. Writes answer "1" on success. Each sale or Mobicash summary also upserts the
 * distributor's DistributorBalance row of the matching BalanceType ("Load" or "Mobicash"), so the
 * balance pages and getters show the last submitted balance. Query actions serialize entities with
 * Json.NET before calling Json(), so the client receives a JSON string that holds JSON text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Dravelin.Models;
using Dravelin.ViewModels;

namespace Dravelin.Controllers
{
    public class SalesController : Controller
    {

        /// <summary>
        /// Lives as long as the controller, which MVC creates for each request; Dispose at the end
        /// of the class releases it.
        /// </summary>
        MobiDBEntities db = new MobiDBEntities();
        /// <summary>
        /// Loads every distributor and every product into ViewBag for the view; there is no
        /// filtering or paging.
        /// </summary>
        public ActionResult ProductDistributor()
        {
            if (Session["username"] != null)
            {
                ViewBag.dolist = db.Distributors.ToList();
                ViewBag.Products = db.Products.ToList();
                return View();
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        /// <summary>
        /// Records one product sale to a distributor and overwrites that distributor's "Load"
        /// balance with obj.Balance, creating the balance row the first time. Both changes go out
        /// in the single SaveChanges, so they are stored together or not at all. Returns "1", or an
        /// empty string when obj is null or no user is logged in.
        /// </summary>
        public JsonResult Add_DOSales(ProductDistributor obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                // Looks up this distributor's "Load" balance row; null means none has been stored
                // yet.
                var doBalance = db.DistributorBalances.Where(x => x.Dist_Id == obj.DistributorId && x.BalanceType.Equals("Load")).FirstOrDefault();
                if (doBalance == null)
                {
                    DistributorBalance doBal = new DistributorBalance();
                    doBal.Updated_Date = DateTime.Now;
                    doBal.Dist_Id = obj.DistributorId;
                    doBal.PrevBalance = obj.Balance;
                    doBal.BalanceType = "Load";
                    db.DistributorBalances.Add(doBal);
                }
                else if (doBalance != null)
                {
                    // PrevBalance is replaced, not added to: a stored 500 and a submitted Balance
                    // of 300 leave 300.
                    doBalance.PrevBalance = obj.Balance;
                    doBalance.Updated_Date = DateTime.Now;
                }

                db.ProductDistributors.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns one distributor's sales on one date. Convert.ToInt32 turns a null doID into 0
        /// and throws FormatException on non-numeric text. Convert.ToDateTime parses with the
        /// server's current culture. The match on x.Date is exact, so the time part must match as
        /// well.
        /// </summary>
        public JsonResult GetDOSalesDetails(string date, string doID)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(doID);
            DateTime Date = Convert.ToDateTime(date);
            var res = db.ProductDistributors.Where(x => x.Date == Date && x.DistributorId == id).ToList();
            // ReferenceLoopHandling.Ignore skips navigation properties that lead back to an object
            // already being written, such as a sale's Distributor pointing back to its
            // ProductDistributors.
            string json = JsonConvert.SerializeObject(res, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            // Json() serializes the already-serialized text a second time, so the client must
            // parse the returned string again.
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the distributor's "Load" balance row, or the JSON text null when no row exists.
        /// </summary>
        public JsonResult GetDOBalance(string doID)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(doID);
            var res = db.DistributorBalances.Where(x => x.Dist_Id == id && x.BalanceType.Equals("Load")).FirstOrDefault();
            string json = JsonConvert.SerializeObject(res, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the "Load" balance rows that Add_DOSales keeps up to date.
        /// </summary>
        public ActionResult DOBalances()
        {
            if (Session["username"] != null)
            {
                var res = db.DistributorBalances.Where(x => x.BalanceType.Equals("Load")).ToList();
                return View(res);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        #region MOBICASH
        //Mobicash Retailer Records
        public ActionResult MobicashRetailers()
        {
            if (Session["username"] != null)
            {
                // Distributors go through ViewBag; the full retailer list is the view's model.
                ViewBag.dolist = db.Distributors.ToList();
                var model = db.Retailers.ToList();
                return View(model);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }


        //Mobicash Summarizied Records
        public ActionResult Mobicash()
        {
            if (Session["username"] != null)
            {
                ViewBag.dolist = db.Distributors.ToList();
                return View();
            }
            else
            {
                return Redirect("/Home/Login");
            }
            
        }

        /// <summary>
        /// Inserts the retailer as posted. Unlike AddUser and AddBank, it does not look for an
        /// existing row first. Returns "1", or an empty string.
        /// </summary>
        public JsonResult AddRetailer(Retailer obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.Retailers.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the retailers under one distributor; a null Id is converted to 0 before the
        /// query.
        /// </summary>
        public JsonResult GetRetailers(string Id)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(Id);
            var result = db.Retailers.Where(x => x.DistributorId == id).ToList();
            string json = JsonConvert.SerializeObject(result, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves one Mobicash submission. obj[0] carries the summary: distributor, date, totals,
        /// balance and payment. Each of obj[1] onward carries one retailer's row. The summary is
        /// saved first so that its key can link the retailer rows to it.
        /// </summary>
        public JsonResult SaveMobiRecord(List<MobicashRecordViewModel> obj)
        {
            RetailerMobicash retailerMobi = new RetailerMobicash();
            // doId is computed before the guard so the balance lookup can use it; for a null or
            // empty list it is 0, but that case never gets past the guard.
            int doId = obj != null && obj.Count > 0 ? obj[0].DistributorId : 0;
            string res = string.Empty;
            // If any of these checks fails, the method writes nothing and returns an empty string.
            if (obj != null && obj.Count > 0 && Session["username"] != null)
            {
                //Update or Insert Distributor Balance
                var doBalance = db.DistributorBalances.Where(x => x.BalanceType.Equals("Mobicash") && x.Dist_Id == doId).FirstOrDefault();
                // Same upsert as in Add_DOSales but for the "Mobicash" type: the stored balance
                // becomes obj[0].Balance.
                if (doBalance == null)
                {
                    DistributorBalance mobiBalance = new DistributorBalance();
                    mobiBalance.Updated_Date = DateTime.Now;
                    mobiBalance.Dist_Id = obj[0].DistributorId;
                    mobiBalance.PrevBalance = obj[0].Balance;
                    mobiBalance.BalanceType = "Mobicash";
                    db.DistributorBalances.Add(mobiBalance);
                }
                else if (doBalance != null)
                {
                    doBalance.PrevBalance = obj[0].Balance;
                    doBalance.Updated_Date = DateTime.Now;
                }

                //Save summarizied record

                if (ModelState.IsValid)
                {
                    retailerMobi.TBack = obj[0].TBack;
                    retailerMobi.TLoad = obj[0].TLoad;
                    retailerMobi.Date = obj[0].Date;
                    retailerMobi.Balance = obj[0].Balance;
                    retailerMobi.DistributorId = obj[0].DistributorId;
                    retailerMobi.Payment = obj[0].Payment;
                    // This SaveChanges also stores the balance change made above, so when
                    // ModelState is invalid neither is written. If the save throws, the method
                    // returns with res still empty and no retailer rows are added.
                    try
                    {
                        db.RetailerMobicashes.Add(retailerMobi);
                        db.SaveChanges();
                        res = "1";
                    }
                    catch (Exception)
                    { return Json(res, JsonRequestBehavior.AllowGet); }
                    

                    //Save Retailers Individual records

                    for (int i = 1; i < obj.Count; i++)
                    {
                        MobiCashRetailersRecord record = new MobiCashRetailersRecord();
                        // Reads the key that SaveChanges gave the summary, linking this retailer
                        // row to it for GetRetailerRecord.
                        record.Rec_Id = retailerMobi.Id;
                        record.Name = obj[i].Name;
                        record.Phone = obj[i].Phone;
                        record.LoadSent = obj[i].LoadSent;
                        record.LoadBack = obj[i].LoadBack;
                        // Every retailer row takes the summary's date, not a date of its own.
                        record.Date = obj[0].Date;
                        // Rows with a null LoadSent or LoadBack are skipped. Each kept row is
                        // saved on its own outside the try, so a failure part-way leaves the
                        // earlier rows stored and the exception leaves the action.
                        if (record.LoadSent != null)
                        {
                            if (record.LoadBack != null)
                            {
                                db.MobiCashRetailersRecords.Add(record);
                                db.SaveChanges();
                            }
                        }
                        // res is already "1" from the summary save; a list holding only the
                        // summary skips this loop and still returns "1".
                        res = "1";
                    }
                }

            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the first Mobicash summary for a distributor on an exact date, or JSON null; its
        /// Id is the RecId that GetRetailerRecord expects.
        /// </summary>
        public JsonResult GetMobiRecord(string doId, string date)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(doId);
            DateTime RecDate = Convert.ToDateTime(date);
            var result = db.RetailerMobicashes.Where(x => x.DistributorId == id && x.Date == RecDate).FirstOrDefault();
            string json = JsonConvert.SerializeObject(result, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRetailerRecord(string RecId)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(RecId);
            // Lists the retailer rows that SaveMobiRecord stored under that summary.
            var result = db.MobiCashRetailersRecords.Where(x => x.Rec_Id == id).ToList();
            string json = JsonConvert.SerializeObject(result, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the "Mobicash" balance rows that SaveMobiRecord keeps up to date.
        /// </summary>
        public ActionResult MobicashMaster()
        {
            if (Session["username"] != null)
            {
                var result = db.DistributorBalances.Where(x => x.BalanceType.Equals("Mobicash")).ToList();
                return View(result);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        } 


        /// <summary>
        /// Mobicash counterpart of GetDOBalance: returns the row or JSON null, and a null doID
        /// becomes 0.
        /// </summary>
        public JsonResult GetMobicashBalance(string doID)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(doID);
            var res = db.DistributorBalances.Where(x => x.Dist_Id == id && x.BalanceType.Equals("Mobicash")).FirstOrDefault();
            string json = JsonConvert.SerializeObject(res, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);
        }


        #endregion

        /// <summary>
        /// Renders without the session check that the other pages perform.
        /// </summary>
        public ActionResult ProfitLose()
        {
            return View();
        }

        /// <summary>
        /// Releases the controller's context when MVC disposes the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) db.Dispose();
            base.Dispose(disposing);
        }
    }
}
