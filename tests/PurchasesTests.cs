/*
 * Tests the purchase screens: products, mobile load and JazzCash entries, cards and SIMs, and
 * other purchases. Each test logs in, saves rows under unique names so rows from other runs cannot
 * match, then reads them back through the JSON list actions. The lists are checked to return only
 * rows for the asked date and type or product. Calls from a new Site carry no login cookie and
 * must answer an empty string.
 */
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Dravelin.Tests
{
    public class PurchasesTests
    {
        /// <summary>
        /// Reads one field of every object in a JSON array as text, so numeric and string fields
        /// compare alike.
        /// </summary>
        static string[] Names(JsonElement rows, string field) =>
            rows.EnumerateArray().Select(row => row.GetProperty(field).ToString()).ToArray();

        [Fact]
        public void ProductIsAddedAndDeleted()
        {
            var site = Site.LoggedIn();
            var name = Site.Unique("charger");
            Assert.Equal("", new Site().Json("Products/AddProducts", "ItemName", name).GetString());

            Assert.Equal("1", site.Json("Products/AddProducts", "ItemName", name, "Description", "usb", "PurchasePrice", "100", "SalePrice", "150").GetString());
            // The product id is taken from its row on the products screen and must reappear as its
            // option value in the purchase form.
            var id = Site.IdOf(site.Get("Products/AddProduct"), name);
            Assert.Contains("<option value=\"" + id + "\">" + name + "</option>", site.Get("Purchases/PurchaseProducts"));

            Assert.Equal("", new Site().Json("Products/DeleteProduct", "id", id).GetString());
            Assert.Equal("1", site.Json("Products/DeleteProduct", "id", id).GetString());
            Assert.DoesNotContain(name, site.Get("Products/AddProduct"));
        }

        [Theory]
        [InlineData("Purchases/AddBalance", "Purchases/GetLoad")]
        [InlineData("Purchases/AddJazCash", "Purchases/GetJazCash")]
        public void LoadIsSavedAndListedByDate(string add, string get)
        {
            var site = Site.LoggedIn();
            var description = Site.Unique("load");

            // Each InlineData pair saves through one action and lists through its partner, with
            // the date as the filter.
            Assert.Equal("1", site.Json(add, "LoadAmount", "1000", "Date", "2026-11-03", "Description", description).GetString());
            Assert.Contains(description, Names(site.Json(get, "date", "2026-11-03"), "Description"));
            Assert.Equal("", new Site().Json(get, "date", "2026-11-03").GetString());
            // The next day's list must not hold the row, so the date filter matches the exact day.
            Assert.DoesNotContain(description, Names(site.Json(get, "date", "2026-11-04"), "Description"));
        }

        [Theory]
        [InlineData("Purchases/AddCards", "CardName", "CardType", "Purchases/GetCards", "ctype")]
        [InlineData("Purchases/AddSimCards", "SimName", "SimType", "Purchases/GetSimCards", "stype")]
        public void CardsAndSimsAreListedByTypeAndDate(string add, string nameField, string typeField, string get, string typeKey)
        {
            var site = Site.LoggedIn();
            var type = Site.Unique("t");
            // Saves three rows: one with the asked type and date, one with type + "x" on the same
            // day, and one with the asked type a day later. Only "asked" may come back.
            foreach (var (name, kind, date) in new[] { ("asked", type, "2026-11-05"), ("other type", type + "x", "2026-11-05"), ("other date", type, "2026-11-06") })
                Assert.Equal("1", site.Json(add, nameField, name, typeField, kind, "Qty", "3", "Date", date).GetString());

            Assert.Equal(new[] { "asked" }, Names(site.Json(get, "date", "2026-11-05", typeKey, type), nameField));
        }

        [Fact]
        public void OtherPurchasesAreListedByProductAndDate()
        {
            var site = Site.LoggedIn();
            var product = Site.Unique("cover");
            site.Json("Products/AddProducts", "ItemName", product);
            site.Json("Products/AddProducts", "ItemName", product + "x");
            var page = site.Get("Products/AddProduct");
            var id = Site.IdOf(page, product);
            // Uses the same three-row layout as the card test, with the product id in place of the
            // type.
            foreach (var (pid, name, date) in new[] { (id, "asked", "2026-11-07"), (Site.IdOf(page, product + "x"), "other product", "2026-11-07"), (id, "other date", "2026-11-08") })
                Assert.Equal("1", site.Json("Purchases/AddOtherPurchases", "ProductId", pid, "ItemName", name, "Qty", "2", "SalePrice", "150", "Date", date).GetString());

            Assert.Equal(new[] { "asked" }, Names(site.Json("Purchases/GetOtherPurchases", "date", "2026-11-07", "pid", id), "ItemName"));
        }
    }
}
