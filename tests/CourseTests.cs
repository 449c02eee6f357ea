/*
 * End-to-end tests of the course admin pages. Each test logs in through Site, posts forms to or
 * fetches Course actions, then checks the rendered HTML or reads the database through BLCourseInfo
 * and BLAdminInfo. Course names get a prefix plus a random suffix, so runs do not collide.
 * CreateCourse is public and static, and the food and hole tests use it to make their courses.
 * Redirects are checked by comparing the response's Location with the expected path.
 */
using System;
using System.Linq;
using System.Net;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    public class CourseTests
    {
        /// <summary>Creates a course through Course/Create and returns its id (found by its unique URL).</summary>
        public static long CreateCourse(Site site, string name, params string[] teeboxes)
        {
            // Form fields are listed as name, value pairs. txtTotalTeeBoxed holds the highest tee
            // index, teeboxes.Length - 1, and each tee box is posted as tee0, tee1 and so on.
            // Three tee boxes give txtTotalTeeBoxed=2 with fields tee0 to tee2; no tee boxes give
            // -1 and no tee fields.
            var fields = new[] { "Name", name, "Address", name + " Road", "HeaderColor", "#1a7f37", "HoleCount", "18",
                "UniqueURL", name, "txtTotalTeeBoxed", (teeboxes.Length - 1).ToString() }
                .Concat(teeboxes.SelectMany((tee, i) => new[] { "tee" + i, tee })).ToArray();
            // A successful create is expected to redirect to the course list.
            Assert.Equal("/Course", Site.Location(site.Post("Course/Create", fields)));
            using (var courses = new BLCourseInfo())
            {
                // The course's URL equals its name, so the new id is looked up by that name.
                return courses.GetCourseIdByUrl(name);
            }
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void CreateWithTwoTeeBoxesShowsInListAndTheTeeBoxesOnEdit()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Pine");
            // The empty middle tee box is posted along with the other two, but only the two filled
            // ones are expected to be stored, a count of 2.
            long id = CreateCourse(site, name, "Blue,blue,6500,71.3,125", "", "Red,red,5200,69.1,118");
            Assert.Contains(name, site.Page("Course"));
            string edit = site.Page("Course/Edit/" + id);
            // The edit page must show each stored tee box as the same comma-separated value it was
            // posted with.
            Assert.Contains("value=\"Blue,blue,6500,71.3,125\"", edit);
            Assert.Contains("value=\"Red,red,5200,69.1,118\"", edit);
            using (var courses = new BLCourseInfo())
            {
                Assert.Equal(2, courses.GetTeeboxesByCourseId(id).Count);
            }
        }

        [Fact]
        public void SearchFindsByNameOrAddressAndAnEmptyResultStillCarriesThePagingRow()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Birch");
            CreateCourse(site, name);
            // The search term is the address, name plus " Road" with %20 for the space, so this
            // checks that matching by address works.
            Assert.Contains(name, site.Page("Course/SearchResult?searchTerm=" + name + "%20Road&pageNo=1"));
            Assert.DoesNotContain("Birch", site.Page("Course/SearchResult?searchTerm=NoSuchCourse&pageNo=1"));
            using (var admin = new BLAdminInfo())
            {
                // A search with no match still returns exactly one row, with SNo 0, which carries
                // the paging data.
                var rows = admin.GetCourseSearchResult("NoSuchCourse");
                Assert.Equal(0, rows.Single().SNo);
                var found = admin.GetCourseSearchResult(name);
                // One match gives the data row with SNo 1, followed by the paging row with SNo 0,
                // whose TotalPages is 1.
                Assert.Equal(new long[] { 1, 0 }, found.Select(r => r.SNo));
                Assert.Equal(1, found.Last().TotalPages);
            }
        }

        [Fact]
        public void NextPageShowsThePageAndPageZeroGoesBackToIndex()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Cedar");
            CreateCourse(site, name);
            Assert.Contains(name, site.Page("Course/GetNextResult?pageno=1"));
            // Page 0 is not a valid page, so the request is expected to redirect back to the
            // course list.
            Assert.Equal("/Course", Site.Location(site.Get("Course/GetNextResult?pageno=0")));
        }

        [Fact]
        public void DetailsOfACourseWithoutHolesShowsItsOwnFields()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Elm");
            long id = CreateCourse(site, name);
            // The course has no holes, so the details page has to render from the course's own
            // fields alone.
            string page = site.Page("Course/Details/" + id);
            Assert.Contains(name, page);
            Assert.Contains(name + " Road", page);
        }

        [Fact]
        public void EditReplacesTheFieldsAndTheTeeBoxes()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Fir");
            long id = CreateCourse(site, name, "Blue,blue,6500,71.3,125");
            // The post sets txtTotalTeeBoxed to 1 with an empty tee1. Afterwards only the Gold tee
            // box is expected, so an edit replaces the old Blue tee box rather than adding to it.
            var response = site.Post("Course/Edit/" + id, "ID", id.ToString(), "Name", name + "X", "Address", "New Road",
                "HeaderColor", "#000000", "HoleCount", "9", "UniqueURL", name, "txtTotalTeeBoxed", "1",
                "tee0", "Gold,gold,6800,72.5,130", "tee1", "");
            Assert.Equal("/Course", Site.Location(response));
            using (var courses = new BLCourseInfo())
            {
                CourseInfo course = courses.GetCourseById(new CourseInfo { ID = id });
                Assert.Equal(name + "X", course.Name);
                Assert.Equal(9, course.HoleCount);
                TeeboxInfo tee = courses.GetTeeboxesByCourseId(id).Single();
                Assert.Equal("Gold", tee.Name);
                Assert.Equal(72.5m, tee.Rating);
                // The test expects Rating and Slope to be read from the fourth and fifth
                // comma-separated parts of the tee value, 72.5 and 130.
                Assert.Equal(130, tee.Slope);
            }
        }

        [Fact]
        public void DeleteAnswersTheControllersTextAndRemovesTheCourse()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Gum");
            long id = CreateCourse(site, name);
            // Delete is posted from the list page, and the response body is the controller's
            // plain-text message, not a redirect.
            var response = site.PostFromPage("Course", "Course/Delete/" + id);
            Assert.Equal("Course deleted successfully !", response.Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(name, site.Page("Course"));
        }

        [Fact]
        public void CreateWithAnEmptyNameIsStopped()
        {
            Site site = Site.LoggedIn();
            string address = Unique("Nowhere");
            // With an empty Name, the form comes back with status 200 and no redirect. The address
            // is unique to this run, so its absence from the list shows that nothing was saved.
            var response = site.Post("Course/Create", "Name", "", "Address", address, "HeaderColor", "#000000", "txtTotalTeeBoxed", "0", "tee0", "");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Back to the list", response.Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(address, site.Page("Course"));
        }

        [Fact]
        public void AvailabilityAndIdByUrlAnswerForAnExistingCourse()
        {
            Site site = Site.LoggedIn();
            string name = Unique("Hazel");
            long id = CreateCourse(site, name);
            using (var courses = new BLCourseInfo())
            {
                // The test expects true for the name and address pair just created, and false when
                // only the name matches.
                Assert.True(courses.CheckCourseAvailability(new CourseInfo { Name = name, Address = name + " Road" }));
                Assert.False(courses.CheckCourseAvailability(new CourseInfo { Name = name, Address = "Elsewhere" }));
                Assert.True(id > 0);
                // An unknown URL is expected to give 0 rather than throw.
                Assert.Equal(0, courses.GetCourseIdByUrl("no-such-url"));
            }
        }
    }
}
