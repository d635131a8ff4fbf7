/*
 * Tests the sales screens: distributor (DO) load sales with their kept balance, retailers listed
 * under a distributor, and a Mobicash day saved with its retailer rows. Each test makes its own
 * distributor through AddDistributor, so that distributor starts with no sales, balances or
 * retailers.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Dravelin.Tests
{
    public class SalesTests
    {
        /// <summary>
        /// Adds a distributor under a unique name and returns the id shown beside that name on the
        /// distributors screen.
        /// </summary>
        static string AddDistributor(Site site)
        {
            var name = Site.Unique("do");
            site.Json("User/AddDO_Info", "Name", name);
            return Site.IdOf(site.Get("User/AddDO"), name);
        }

        /// <summary>
        /// Counts balance-table rows whose second cell is doId and whose fifth is type, with any
        /// text in the two cells between. For example,
        /// &lt;td&gt;7&lt;/td&gt;&lt;td&gt;42&lt;/td&gt;&lt;td&gt;a&lt;/td&gt;&lt;td&gt;b&lt;/td&gt;&lt;td&gt;Load&lt;/td&gt;
        /// counts for doId 42 and type Load.
        /// </summary>
        static int BalanceRows(string page, string doId, string type) =>
            Regex.Matches(page, @"<td>\d+</td><td>" + doId + "</td><td>[^<]*</td><td>[^<]*</td><td>" + type + "</td>").Count;

        [Fact]
        public void DistributorSalesKeepOneLoadBalancePerDistributor()
        {
            var site = Site.LoggedIn();
            var doId = AddDistributor(site);
            Assert.Contains("<option value=\"" + doId + "\">", site.Get("Sales/ProductDistributor"));
            // A distributor with no sales has no balance, and the answer is JSON null.
            Assert.Equal("null", site.Json("Sales/GetDOBalance", "doID", doId).GetRawText());

            Assert.Equal("", new Site().Json("Sales/Add_DOSales", "DistributorId", doId, "Balance", "900", "Date", "2026-11-10").GetString());
            // Saves two sales on one day. The last balance sent, 400, must be the one kept, in a
            // single Load row rather than one row per sale.
            foreach (var (load, balance) in new[] { ("500", "300"), ("100", "400") })
                Assert.Equal("1", site.Json("Sales/Add_DOSales", "DistributorId", doId, "MobileLoad", load, "Balance", balance, "Date", "2026-11-10").GetString());

            Assert.Equal(400, site.Json("Sales/GetDOBalance", "doID", doId).GetProperty("PrevBalance").GetDouble());
            Assert.Equal(2, site.Json("Sales/GetDOSalesDetails", "date", "2026-11-10", "doID", doId).GetArrayLength());
            Assert.Equal(1, BalanceRows(site.Get("Sales/DOBalances"), doId, "Load"));
        }

        [Fact]
        public void RetailersAreAddedAndListedByDistributor()
        {
            var site = Site.LoggedIn();
            var doId = AddDistributor(site);
            var name = Site.Unique("retailer");

            Assert.Equal("1", site.Json("Sales/AddRetailer", "Name", name, "Phone", "0311", "ShopName", "Corner", "DistributorId", doId).GetString());
            Assert.Contains("<td>" + name + "</td>", site.Get("Sales/MobicashRetailers"));
            var rows = site.Json("Sales/GetRetailers", "Id", doId).EnumerateArray().ToList();
            Assert.Equal(name, Assert.Single(rows).GetProperty("Name").GetString());
        }

        [Fact]
        public void MobicashDayKeepsRetailersWithBothLoadsAndSetsTheBalance()
        {
            var site = Site.LoggedIn();
            var doId = AddDistributor(site);

            // The posted list uses obj[0] for the day's totals for the distributor and each later
            // entry for one retailer.
            Assert.Equal("1", site.Json("Sales/SaveMobiRecord",
                "obj[0].DistributorId", doId, "obj[0].TLoad", "1000", "obj[0].TBack", "200", "obj[0].Balance", "800", "obj[0].Payment", "50", "obj[0].Date", "2026-11-12",
                "obj[1].Name", "complete", "obj[1].LoadSent", "600", "obj[1].LoadBack", "100",
                "obj[2].Name", "no load back", "obj[2].LoadSent", "400").GetString());

            var summary = site.Json("Sales/GetMobiRecord", "doId", doId, "date", "2026-11-12");
            Assert.Equal(1000, summary.GetProperty("TLoad").GetDouble());
            var records = site.Json("Sales/GetRetailerRecord", "RecId", summary.GetProperty("Id").ToString()).EnumerateArray().ToList();
            // The retailer sent without a LoadBack is not kept, so only "complete" remains.
            Assert.Equal("complete", Assert.Single(records).GetProperty("Name").GetString());
            // The Balance sent with the day's totals, 800, becomes the distributor's Mobicash
            // balance, held in one Mobicash row.
            Assert.Equal(800, site.Json("Sales/GetMobicashBalance", "doID", doId).GetProperty("PrevBalance").GetDouble());
            Assert.Equal(1, BalanceRows(site.Get("Sales/MobicashMaster"), doId, "Mobicash"));
        }
    }
}
