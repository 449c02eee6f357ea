/*
 * Login tests post the home form with the seeded admin account or with bad credentials, then check
 * the redirects, the error text, and whether the session can reach a guarded page.
 */
using System.Net;
using CylaTec.Utility;
using Xunit;

namespace CylaTec.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SeededAdminLogsInToCoursesAndItsSessionPassesAdminLogin()
        {
            Site site = new Site();
            var login = site.Post("Home/Index", "email", Site.AdminEmail, "password", Site.AdminPassword);
            // A successful login answers 302 Found to the course list, and its session cookie then
            // opens Course/Create, whose page shows the log-off link.
            Assert.Equal(HttpStatusCode.Found, login.StatusCode);
            Assert.Equal("/Course", Site.Location(login));
            Assert.Contains("Log off", site.Page("Course/Create"));
        }

        [Theory]
        [InlineData("admin@example.com", "wrong")]
        [InlineData("", "")]
        public void WrongOrEmptyLoginComesBackWithTheInvalidLoginMessage(string email, string password)
        {
            Site site = new Site();
            var login = site.Post("Home/Index", "email", email, "password", password);
            // A failed login redirects to the home page, which then shows the invalid-login
            // message; Course/Create still redirects there, so no session was created.
            Assert.Equal("/", Site.Location(login));
            Assert.Contains(ErrorMessages.InvalidLogin, site.Page("/"));
            Assert.Equal("/", Site.Location(site.Get("Course/Create")));
        }

        [Fact]
        public void GuardedPageWithoutSessionRedirectsToLogin()
        {
            var response = new Site().Get("Food/Create");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/", Site.Location(response));
        }

        [Fact]
        public void LogOffEndsTheSession()
        {
            Site site = Site.LoggedIn();
            // After log off the same cookies no longer reach Course/Create.
            Assert.Equal("/", Site.Location(site.Post("Home/LogOff")));
            Assert.Equal("/", Site.Location(site.Get("Course/Create")));
        }
    }
}
