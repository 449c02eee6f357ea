/*
 * Integration tests for instructors drive the running site over HTTP through Site and check the
 * stored rows directly through BLInstructorInfo. A private helper creates a course and an
 * instructor with a unique name, then reads the instructor back through the name search so each
 * test has its ID. The tests cover listing, search paging, details, editing, the token-guarded
 * delete, and repeated saves through one business object.
 */
using System;
using System.Linq;
using System.Net;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    public class InstructorTests
    {
        /// <summary>Creates an instructor through Instructor/Create and returns it as the search finds it.</summary>
        private static InstrcutorInfo Create(Site site, out long courseId)
        {
            // Eight hex characters of a new GUID keep the name unique per call, so the name search
            // picks out this instructor and page-text assertions do not match rows left by earlier
            // runs.
            string name = "Coach" + Guid.NewGuid().ToString("N").Substring(0, 8);
            courseId = CourseTests.CreateCourse(site, "Teach" + name);
            var response = site.Post("Instructor/Create", "Name", name, "Email", name + "@example.com", "ContactNo", "555-0100",
                "CourseID", courseId.ToString());
            // The test treats a redirect back to the create form as the sign of a successful save.
            Assert.Equal("/Instructor/Create", Site.Location(response));
            using (var instructors = new BLInstructorInfo())
            {
                return instructors.GetInstrcutorSearchResultPageByPage(name).First();
            }
        }

        [Fact]
        public void CreatedInstructorIsListedFoundAndDetailed()
        {
            Site site = Site.LoggedIn();
            long courseId;
            InstrcutorInfo instructor = Create(site, out courseId);
            Assert.Contains(instructor.Name, site.Page("Instructor"));
            Assert.Contains(instructor.Name, site.Page("Instructor/GetNextPageOfInstructor?pageno=1"));
            // The name itself is the search term, so the instructor must appear on page 1 of its
            // own search results.
            Assert.Contains(instructor.Name, site.Page("Instructor/GetNextPageOfSearchResult?searchTerm=" + instructor.Name + "&pageno=1&source=search"));
            string details = site.Page("Instructor/Details/" + instructor.ID);
            Assert.Contains(instructor.Name + "@example.com", details);
            Assert.Contains("555-0100", details);
            Assert.Contains("Teach" + instructor.Name, details);
        }

        [Fact]
        public void SearchWithNoMatchStillCarriesThePagingRowAndShowsAnEmptyPage()
        {
            using (var instructors = new BLInstructorInfo())
            {
                var rows = instructors.GetInstrcutorSearchResultPageByPage("NobodyByThisName");
                // Even with no match the search returns exactly one row, whose SNo is 0; Single
                // throws if there are zero or several rows.
                Assert.Equal(0, rows.Single().SNo);
            }
            string page = Site.LoggedIn().Page("Instructor/GetNextPageOfSearchResult?searchTerm=NobodyByThisName&pageno=1&source=search");
            // No details link on the page means the zero-SNo row is not rendered as an instructor.
            Assert.DoesNotContain("Instructor/Details", page);
        }

        [Fact]
        public void EditChangesTheInstructorAndDeleteRemovesIt()
        {
            Site site = Site.LoggedIn();
            long courseId;
            InstrcutorInfo instructor = Create(site, out courseId);
            // A second course gives the edit a different CourseID to move to, so the CourseID
            // assertion below shows the change was saved.
            long second = CourseTests.CreateCourse(site, "Other" + instructor.Name);
            Assert.Contains("value=\"555-0100\"", site.Page("Instructor/Edit/" + instructor.ID));
            var response = site.Post("Instructor/Edit/" + instructor.ID, "ID", instructor.ID.ToString(), "Name", instructor.Name + "X",
                "Email", "new@example.com", "ContactNo", "555-0199", "CourseID", second.ToString());
            Assert.Equal("/Instructor/Edit/" + instructor.ID, Site.Location(response));
            using (var instructors = new BLInstructorInfo())
            {
                InstrcutorInfo edited = instructors.GetInstructor(new InstrcutorInfo { ID = instructor.ID });
                Assert.Equal(instructor.Name + "X", edited.Name);
                Assert.Equal("555-0199", edited.ContactNo);
                Assert.Equal(second, edited.CourseID);
            }
            // A GET and a POST without the anti-forgery token must both be refused, and the lookup
            // that follows shows the instructor survived them.
            Assert.NotEqual(HttpStatusCode.OK, site.Get("Instructor/Delete/" + instructor.ID).StatusCode);
            Assert.NotEqual(HttpStatusCode.OK, site.Post("Instructor/Delete/" + instructor.ID).StatusCode);
            using (var instructors = new BLInstructorInfo())
            {
                Assert.NotNull(instructors.GetInstructor(new InstrcutorInfo { ID = instructor.ID }));
            }
            // Posting with the token scraped from the list page deletes the instructor, and the
            // action answers with this plain text body.
            Assert.Equal("Instructor deleted successfully !", site.PostFromPage("Instructor", "Instructor/Delete/" + instructor.ID).Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(instructor.Name, site.Page("Instructor"));
        }

        [Fact]
        public void OneBusinessObjectSavesMoreTimesThanThePoolHasConnections()
        {
            Site site = Site.LoggedIn();
            long courseId;
            InstrcutorInfo instructor = Create(site, out courseId);
            using (var instructors = new BLInstructorInfo())
            {
                // 110 saves through one BLInstructorInfo instance; the test has no assertions and
                // passes as long as no update and not the final delete throws.
                for (int i = 0; i < 110; i++)
                {
                    instructors.UpdateInstructor(instructor);
                }
                // Removes the instructor this test created.
                instructors.DeleteInstructorDetail(instructor.ID);
            }
        }
    }
}
