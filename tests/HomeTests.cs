/*
 * Tests login and user management against the running site through Site. The first test deletes
 * every user, logs in under a new name to become Admin, then adds tester/secret back. Every later
 * test logs in as tester/secret, so they depend on the rows it leaves. UserTests adds and deletes
 * a uniquely named user and checks the answer codes.
 */
using Xunit;

namespace Dravelin.Tests
{
    public class HomeTests
    {
        [Fact]
        public void FirstLoginOnAnEmptyUserTableMakesThatUserTheAdmin()
        {
            var site = Site.LoggedIn();
            // Runs under a logged-in session, since a delete needs one; each delete must answer
            // "1".
            foreach (var id in Site.DeleteIds(site.Get("User/Users")))
                Assert.Equal("1", site.Json("User/DeleteUser", "id", id).GetString());

            var owner = Site.Unique("owner");
            var first = new Site();
            var page = first.Post("Home/ValidLogin", out var landed, "Username", owner, "Password", "pw");

            Assert.Equal("/User/Users", landed);
            Assert.Contains("<td>" + owner + "</td><td>Admin</td>", page);
            // The new Admin restores the tester/secret account that Site.LoggedIn needs.
            Assert.Equal("1", first.Json("User/AddUser", "Username", "tester", "Password", "secret").GetString());
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Site.LoggedIn();
            var page = new Site().Post("Home/ValidLogin", out var landed, "Username", "tester", "Password", "wrong");

            // A refused login stays on ValidLogin instead of being redirected to the users screen.
            Assert.Equal("/Home/ValidLogin", landed);
            Assert.Contains("Invalid Credentials !", page);
        }

        [Fact]
        public void LogoutSendsTheUsersPageBackToLogin()
        {
            var site = Site.LoggedIn();
            site.Get("Home/Logout");

            // After logout the same cookies no longer open the users screen, and the post lands on
            // the login page.
            site.Post("User/Users", out var landed);
            Assert.Equal("/Home/Login", landed);
        }
    }

    public class UserTests
    {
        [Fact]
        public void AddUserRefusesATakenUsernameAndDeleteUserRemovesTheRow()
        {
            var site = Site.LoggedIn();
            var name = Site.Unique("clerk");

            // A fresh Site has no login cookie, so the action answers an empty string and adds
            // nothing.
            Assert.Equal("", new Site().Json("User/AddUser", "Username", name, "Password", "pw").GetString());
            Assert.Equal("1", site.Json("User/AddUser", "Username", name, "Password", "pw", "UserRole", "Clerk").GetString());
            // "-1" marks a username that is already taken, even with a different password.
            Assert.Equal("-1", site.Json("User/AddUser", "Username", name, "Password", "other").GetString());
            var page = site.Get("User/Users");
            Assert.Contains("<td>" + name + "</td>", page);

            var id = Site.IdOf(page, name);
            Assert.Equal("", new Site().Json("User/DeleteUser", "id", id).GetString());
            Assert.Equal("1", site.Json("User/DeleteUser", "id", id).GetString());
            Assert.DoesNotContain("<td>" + name + "</td>", site.Get("User/Users"));
            // Deleting an id that is already gone answers empty, the same as an unauthorized call.
            Assert.Equal("", site.Json("User/DeleteUser", "id", id).GetString());
        }
    }
}
