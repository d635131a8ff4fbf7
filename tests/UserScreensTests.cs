/*
 * Tests the admin screens. Each screen must open with its heading after login. Bank accounts must
 * refuse a taken account number. The latest bank transaction must serve as the opening balance,
 * and transactions must be listed by bank and day. Distributors must be added and deleted. AddBank
 * is shared setup that returns a new bank's id from the banks screen.
 */
using System.Linq;
using Xunit;

namespace Dravelin.Tests
{
    public class UserScreensTests
    {
        [Theory]
        [InlineData("User/Users", "Users")]
        [InlineData("User/AddBanks", "Bank Accounts")]
        [InlineData("User/BankTrans", "Bank Transactions")]
        [InlineData("User/AddDO", "Distributors")]
        [InlineData("User/Sales", "Sales")]
        [InlineData("Products/AddProduct", "Products")]
        [InlineData("Purchases/PurchaseLoad", "Mobile Load")]
        [InlineData("Purchases/JazzCash", "JazzCash")]
        [InlineData("Purchases/Cards", "Cards")]
        [InlineData("Purchases/SimCards", "SIM Cards")]
        [InlineData("Purchases/PurchaseProducts", "Other Purchases")]
        [InlineData("Sales/ProductDistributor", "DO Sales")]
        [InlineData("Sales/DOBalances", "DO Balances")]
        [InlineData("Sales/MobicashRetailers", "Mobicash Retailers")]
        [InlineData("Sales/Mobicash", "Mobicash")]
        [InlineData("Sales/MobicashMaster", "Mobicash Balances")]
        [InlineData("Sales/ProfitLose", "Profit / Loss")]
        public void ScreenOpensLoggedIn(string path, string heading)
        {
            // Each page must carry its heading in an h2, showing that the login held and the
            // expected view was served.
            Assert.Contains("<h2>" + heading + "</h2>", Site.LoggedIn().Get(path));
        }

        public static string AddBank(Site site, string name)
        {
            // BankName and AccountNo both take the unique name, so IdOf can find the row by its
            // second cell.
            Assert.Equal("1", site.Json("User/AddBank", "BankName", name, "AccountNo", name, "AccountTitle", "Shop").GetString());
            return Site.IdOf(site.Get("User/AddBanks"), name);
        }

        [Fact]
        public void AddBankRefusesATakenAccountNo()
        {
            var site = Site.LoggedIn();
            var name = Site.Unique("bank");

            Assert.NotEmpty(AddBank(site, name));
            // "-1" marks an AccountNo already in use, even under another bank name.
            Assert.Equal("-1", site.Json("User/AddBank", "BankName", "Other", "AccountNo", name).GetString());
        }

        [Fact]
        public void BankOpeningIsTheLastTransactionAndTransactionsAreByBankAndDate()
        {
            var site = Site.LoggedIn();
            var bank = AddBank(site, Site.Unique("bank"));
            var other = AddBank(site, Site.Unique("bank"));
            // With no transactions the opening answer is the string "0", not an object.
            Assert.Equal("0", site.Json("User/GetBankOpening", "pid", bank).GetString());

            // Saves two days for bank and one day for other. The opening must be bank's latest
            // closing, 700, not the first day's 500 or other's 900.
            foreach (var (id, date, closing) in new[] { (bank, "2026-12-01", "500"), (bank, "2026-12-02", "700"), (other, "2026-12-01", "900") })
                Assert.Equal("1", site.Json("User/AddBankTrans", "BankId", id, "Deposit", closing, "ClosingBalance", closing, "Date", date).GetString());

            // Without a login cookie, both saving and listing answer empty.
            Assert.Equal("", new Site().Json("User/AddBankTrans", "BankId", bank, "ClosingBalance", "1", "Date", "2026-12-01").GetString());
            Assert.Equal("", new Site().Json("User/GetBankTrans", "date", "2026-12-01", "pid", bank).GetString());
            Assert.Equal(700, site.Json("User/GetBankOpening", "pid", bank).GetProperty("ClosingBalance").GetDouble());
            var rows = site.Json("User/GetBankTrans", "date", "2026-12-01", "pid", bank).EnumerateArray().ToList();
            // Filtering by bank and day leaves only the first day's row, with a closing balance of
            // 500.
            Assert.Equal(500, Assert.Single(rows).GetProperty("ClosingBalance").GetDouble());
        }

        [Fact]
        public void DistributorIsAddedAndDeleted()
        {
            var site = Site.LoggedIn();
            var name = Site.Unique("do");

            Assert.Equal("1", site.Json("User/AddDO_Info", "Name", name, "CNIC", "35202", "Phone", "0300", "Address", "Lahore", "ChecqueNo", "77").GetString());
            var id = Site.IdOf(site.Get("User/AddDO"), name);
            Assert.NotEmpty(id);

            Assert.Equal("", new Site().Json("User/DeleteDO", "id", id).GetString());
            Assert.Equal("1", site.Json("User/DeleteDO", "id", id).GetString());
            Assert.DoesNotContain(name, site.Get("User/AddDO"));
            // A second delete of the same id answers empty.
            Assert.Equal("", site.Json("User/DeleteDO", "id", id).GetString());
        }
    }
}
