/*
 * Web tests of the food and beverage offer pages. Each test makes a course, creates an offer
 * through Food/Create, then checks the list, search, paging, details, edit and delete pages, and
 * reads the stored record through BLFoodBeverage. All offers use one HTML string, which is
 * URL-encoded when posted and is expected back exactly as written.
 */
using System;
using System.Linq;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    public class FoodTests
    {
        /// <summary>
        /// The string mixes an entity, nested tags, a plus sign and quotes, so any extra decoding
        /// or escaping along the way changes it.
        /// </summary>
        private const string Html = "<p>Burger &amp; <b>fries</b> + \"drink\"</p>";

        /// <summary>Creates an offer through Food/Create, with its HTML URL-encoded as the form sends it.</summary>
        private static FoodBeverageInfo Create(Site site, string title, long courseId)
        {
            // ID 0 marks a new offer. EscapeDataString turns the plus sign into %2B, so it is not
            // read back as a space.
            var response = site.Post("Food/Create", "ID", "0", "Title", title, "WhenToShow", "After hole 9",
                "CourseID", courseId.ToString(), "RawHtml", Uri.EscapeDataString(Html));
            // After a create, the response redirects back to an empty create form for ID 0.
            Assert.Equal("/Food/Create/0", Site.Location(response));
            using (var food = new BLFoodBeverage())
            {
                // Finds the new offer again by searching for its unique title and taking the first
                // result.
                return food.GetAllFoodAndBeverageOrder(1, 0, title).First();
            }
        }

        [Fact]
        public void CreatedOfferIsListedAndItsHtmlComesBackIntactOnDetails()
        {
            Site site = Site.LoggedIn();
            string title = "Lunch" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FoodBeverageInfo food = Create(site, title, CourseTests.CreateCourse(site, "Food" + title));
            Assert.Contains(title, site.Page("Food"));
            // The details page must contain the HTML as raw markup, not an escaped copy of it.
            Assert.Contains(Html, site.Page("Food/Details/" + food.ID));
            Assert.Equal(Html, food.RawHtml);
        }

        [Fact]
        public void SearchAndItsPagesFindByTitleAndNoMatchGivesAnEmptyList()
        {
            Site site = Site.LoggedIn();
            string title = "Snack" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Create(site, title, CourseTests.CreateCourse(site, "Food" + title));
            // The search term drops the title's first two characters, so it checks that a partial
            // title still matches.
            Assert.Contains(title, site.Page("Food/Search?title=" + title.Substring(2)));
            Assert.Contains(title, site.Page("Food/NextSearchPage?title=" + title + "&pageNo=1"));
            Assert.Contains(title, site.Page("Food/NextPage?pageNo=1"));
            string none = site.Page("Food/Search?title=NothingLikeThis");
            // With no match, the page contains no Details links at all.
            Assert.DoesNotContain("Food/Details", none);
        }

        [Fact]
        public void EditMovesTheOfferToAnotherCourseWithNewHtmlAndDeleteRemovesIt()
        {
            Site site = Site.LoggedIn();
            string title = "Dinner" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FoodBeverageInfo food = Create(site, title, CourseTests.CreateCourse(site, "Food" + title));
            long second = CourseTests.CreateCourse(site, "Food2" + title);
            // The edit form shows the stored WhenToShow value as its input value.
            Assert.Contains("value=\"After hole 9\"", site.Page("Food/Edit/" + food.ID));
            var response = site.Post("Food/Edit/" + food.ID, "ID", food.ID.ToString(), "Title", title + "X", "WhenToShow", "Turn",
                "CourseID", second.ToString(), "RawHtml", Uri.EscapeDataString("<h1>Menu</h1>"));
            // A saved edit redirects back to the same offer's edit page.
            Assert.Equal("/Food/Edit/" + food.ID, Site.Location(response));
            using (var offers = new BLFoodBeverage())
            {
                FoodBeverageInfo edited = offers.GetFoodAndBeverageOrder(food.ID);
                Assert.Equal(title + "X", edited.Title);
                Assert.Equal(second, edited.CourseID);
                Assert.Equal("<h1>Menu</h1>", edited.RawHtml);
            }
            // Delete is posted from the list page and answers with the controller's plain-text
            // message. The offer must then be gone from the list.
            Assert.Equal("Food order deleted successfully !", site.PostFromPage("Food", "Food/Delete/" + food.ID).Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(title, site.Page("Food"));
        }
    }
}
