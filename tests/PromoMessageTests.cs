/*
 * Tests for promo messages create, search, edit and delete them through the site's forms and read
 * them back through BLPromoMessage. The Html constant is posted URL-encoded, so the tests check
 * that the stored and rendered HTML equals the constant once the server has undone that encoding.
 * Each test uses a title with a random suffix and creates its own course.
 */
using System;
using System.Linq;
using System.Net;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    public class PromoMessageTests
    {
        /// <summary>
        /// Mixes an HTML entity, nested tags, a plus sign and double quotes, all characters that
        /// URL encoding changes.
        /// </summary>
        private const string Html = "<p>Burger &amp; <b>fries</b> + \"drink\"</p>";

        /// <summary>Creates a message through PromoMessage/Create, with its HTML URL-encoded as the form sends it.</summary>
        private static FlashMessageInfo Create(Site site, string title, long courseId)
        {
            // EscapeDataString encodes the HTML once, and FormUrlEncodedContent encodes that
            // result again for the form body.
            var response = site.Post("PromoMessage/Create", "ID", "0", "Title", title,
                "CourseID", courseId.ToString(), "RawHtml", Uri.EscapeDataString(Html));
            Assert.Equal("/PromoMessage/Create", Site.Location(response));
            using (var messages = new BLPromoMessage())
            {
                // The first row filtered by the title is taken as this message; First throws when
                // nothing was saved.
                return messages.GetAllPromoMessages(1, 0, title).First();
            }
        }

        [Fact]
        public void CreatedMessageIsListedAndItsHtmlComesBackIntactOnDetails()
        {
            Site site = Site.LoggedIn();
            string title = "Sale" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FlashMessageInfo message = Create(site, title, CourseTests.CreateCourse(site, "Promo" + title));
            Assert.Contains(title, site.Page("PromoMessage"));
            // The details page must contain the HTML verbatim rather than escaped, and the stored
            // RawHtml must equal the constant exactly.
            Assert.Contains(Html, site.Page("PromoMessage/Details/" + message.ID));
            Assert.Equal(Html, message.RawHtml);
        }

        [Fact]
        public void SearchAndItsPagesFindByTitleAndNoMatchGivesAnEmptyList()
        {
            Site site = Site.LoggedIn();
            string title = "Deal" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Create(site, title, CourseTests.CreateCourse(site, "Promo" + title));
            // Searching with the title minus its first two characters still finds it, so the
            // search matches within titles.
            Assert.Contains(title, site.Page("PromoMessage/Search?title=" + title.Substring(2)));
            Assert.Contains(title, site.Page("PromoMessage/NextSearchPage?title=" + title + "&pageNo=1"));
            Assert.Contains(title, site.Page("PromoMessage/NextPage?pageNo=1"));
            string none = site.Page("PromoMessage/Search?title=NothingLikeThis");
            // A title with no match gives a page without any details links.
            Assert.DoesNotContain("PromoMessage/Details", none);
        }

        [Fact]
        public void EditMovesTheMessageToAnotherCourseWithNewHtmlAndDeleteRemovesIt()
        {
            Site site = Site.LoggedIn();
            string title = "News" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FlashMessageInfo message = Create(site, title, CourseTests.CreateCourse(site, "Promo" + title));
            long second = CourseTests.CreateCourse(site, "Promo2" + title);
            Assert.Contains("value=\"" + title + "\"", site.Page("PromoMessage/Edit/" + message.ID));
            var response = site.Post("PromoMessage/Edit/" + message.ID, "ID", message.ID.ToString(), "Title", title + "X",
                "CourseID", second.ToString(), "RawHtml", Uri.EscapeDataString("<h1>Menu</h1>"));
            Assert.Equal("/PromoMessage/Edit/" + message.ID, Site.Location(response));
            using (var messages = new BLPromoMessage())
            {
                FlashMessageInfo edited = messages.GetPromoMessage(message.ID);
                Assert.Equal(title + "X", edited.Title);
                Assert.Equal(second, edited.CourseID);
                Assert.Equal("<h1>Menu</h1>", edited.RawHtml);
            }
            // Deletes without the anti-forgery token are refused, and the lookup below shows the
            // message still has its edited title.
            Assert.NotEqual(HttpStatusCode.OK, site.Get("PromoMessage/Delete/" + message.ID).StatusCode);
            Assert.NotEqual(HttpStatusCode.OK, site.Post("PromoMessage/Delete/" + message.ID).StatusCode);
            using (var messages = new BLPromoMessage())
            {
                Assert.Equal(title + "X", messages.GetPromoMessage(message.ID).Title);
            }
            // The token from the list page lets the delete through, and the action answers with
            // this plain text body.
            Assert.Equal("Promo message deleted successfully !", site.PostFromPage("PromoMessage", "PromoMessage/Delete/" + message.ID).Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(title, site.Page("PromoMessage"));
        }
    }
}
