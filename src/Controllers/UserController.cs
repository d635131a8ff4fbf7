/*
 * Serves the admin pages and JSON endpoints for users, bank accounts, bank transactions and
 * distributors, each through a database context held by the controller. Without
 * Session["username"], pages redirect to /Home/Login and JSON actions answer with an empty string.
 * Adds answer "1" on success. For users and bank accounts they answer "-1" when the username or
 * account number already exists. GetBankOpening returns a bank's newest transaction, or the string
 * "0" when the bank has none.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Dravelin.Models;

namespace Dravelin.Controllers
{
    public class UserController : Controller
    {

        MobiDBEntities db = new MobiDBEntities();
        public ActionResult Users()
        {
            if (Session["username"] != null)
            {
                List<UserInfo> Model = db.UserInfoes.ToList();
                return View(Model);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        /// <summary>
        /// A taken username gets "-1" before anything is written. Otherwise the method stamps
        /// UpdatedDate, replaces the submitted password with the value UserInfo.HashPassword
        /// returns, and inserts the user.
        /// </summary>
        public JsonResult AddUser(UserInfo obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                var user = db.UserInfoes.Where(x => x.Username.Equals(obj.Username)).FirstOrDefault();
                if (user != null)
                {
                    res = "-1";
                    return Json(res, JsonRequestBehavior.AllowGet);                    
                }

                obj.UpdatedDate = DateTime.Now;
                obj.Password = UserInfo.HashPassword(obj.Password);
                db.UserInfoes.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// POST only. Removes the user with that Id and returns "1". Returns an empty string when
        /// the id is null, no user has that Id, or the session is missing. A non-numeric id throws
        /// FormatException.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteUser(string id)
        {
            string res = string.Empty;
            if(id != null && Session["username"] != null)
            {
                int Id = Convert.ToInt32(id);
                var user = db.UserInfoes.Where(x => x.Id == Id).FirstOrDefault();
                if (user != null)
                {
                    db.UserInfoes.Remove(user);
                    db.SaveChanges();
                    res = "1";
                }
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        //Add Bank Accounts
        public ActionResult AddBanks()
        {
            if (Session["username"] != null)
            {
                var result = db.Banks.ToList();
                return View(result);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        /// <summary>
        /// Same duplicate rule as AddUser, keyed on AccountNo: an existing account number answers
        /// "-1" and nothing is written.
        /// </summary>
        public JsonResult AddBank(Bank obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                var bank = db.Banks.Where(x => x.AccountNo.Equals(obj.AccountNo)).FirstOrDefault();
                if (bank != null)
                {
                    res = "-1";
                    return Json(res, JsonRequestBehavior.AllowGet);
                }
                db.Banks.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        //Add Bank Transactions / Opening Balance

        public ActionResult BankTrans()
        {
            if (Session["username"] != null)
            {
                List<Bank> Model = db.Banks.ToList();
                return View(Model);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        /// <summary>
        /// Stores the transaction exactly as posted; no opening or closing balance is computed
        /// here.
        /// </summary>
        public JsonResult AddBankTrans(BankTran obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                
                db.BankTrans.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns one bank's transactions whose Date matches exactly. A null pid becomes 0, and a
        /// malformed pid or date throws FormatException.
        /// </summary>
        public JsonResult GetBankTrans(string date, string pid)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int id = Convert.ToInt32(pid);
            DateTime Date = Convert.ToDateTime(date);
            var result = db.BankTrans.Where(x => x.Date == Date && x.BankId == id).ToList();
            string json = JsonConvert.SerializeObject(result, Formatting.None,
            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return Json(json, JsonRequestBehavior.AllowGet);     
        }

        /// <summary>
        /// Returns the bank's transaction with the highest Id, taken as the latest. When the bank
        /// has none it returns the plain string "0" instead of serialized JSON, so the client must
        /// tell the two replies apart.
        /// </summary>
        public JsonResult GetBankOpening(string pid)
        {
            if (Session["username"] == null) return Json(string.Empty, JsonRequestBehavior.AllowGet);
            int pId = Convert.ToInt32(pid);
            // Any only checks that a row exists; the second query then fetches it, so this takes
            // two database round trips.
            if (db.BankTrans.Any(x => x.BankId == pId))
            {
                var result = db.BankTrans.Where(x => x.BankId == pId).OrderByDescending(x => x.Id).FirstOrDefault();
                string json = JsonConvert.SerializeObject(result, Formatting.None,
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                return Json(json, JsonRequestBehavior.AllowGet);
            }
            else
                return Json("0", JsonRequestBehavior.AllowGet);
        }

        //Add Distributors

        public ActionResult AddDO()
        {
            if (Session["username"] != null)
            {
                List<Distributor> Model = db.Distributors.ToList();
                return View(Model);
            }
            else
            {
                return Redirect("/Home/Login");
            }
        }

        /// <summary>
        /// Inserts the distributor as posted, without looking for an existing row.
        /// </summary>
        public JsonResult AddDO_Info(Distributor obj)
        {
            string res = string.Empty;
            if (obj != null && Session["username"] != null)
            {
                db.Distributors.Add(obj);
                db.SaveChanges();
                res = "1";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// POST only; follows DeleteUser's rules for Distributors, returning "1" on removal and an
        /// empty string otherwise.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteDO(string id)
        {
            string res = string.Empty;
            if (id != null && Session["username"] != null)
            {
                int Id = Convert.ToInt32(id);
                var distributor = db.Distributors.Where(x => x.Id == Id).FirstOrDefault();
                if (distributor != null)
                {
                    db.Distributors.Remove(distributor);
                    db.SaveChanges();
                    res = "1";
                }
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Renders without a session check.
        /// </summary>
        public ActionResult Sales()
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
