/*
 * Web tests of the hole pages. Holes are created by multipart posts to HoleInfo/Create that carry
 * image and video files. The tests then drive the list, details, edit, file-delete, hole-delete
 * and JSON bulk-upload actions through Site. Results are checked against rendered pages, the files
 * served back, and rows read through BLHoleInfo and BLCourseInfo. Each test starts from a new
 * course made by CourseTests.CreateCourse, so hole 1 is free for every test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    public class HoleTests
    {
        /// <summary>
        /// Short ASCII byte arrays, compared byte for byte when the saved image is fetched back
        /// from the site.
        /// </summary>
        private static readonly byte[] Image = Encoding.ASCII.GetBytes("an image");
        private static readonly byte[] Video = Encoding.ASCII.GetBytes("a video");

        /// <summary>A multipart form: fields as name, value pairs, then the image and video inputs.</summary>
        private static MultipartFormDataContent Form(byte[] image, byte[] video, params string[] fields)
        {
            // Each field becomes its own string part, named by the first item of its pair. Both
            // file inputs are always added afterwards, so the controller receives them even when
            // they are empty.
            var form = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new StringContent(fields[i + 1]), fields[i]);
            }
            // A null file becomes an empty part whose file name is a pair of quotes. Otherwise the
            // name hole.jpg, or hole.mp4 for the video, gives the extension the stored file is
            // expected to keep.
            form.Add(new ByteArrayContent(image ?? new byte[0]), "image", image == null ? "\"\"" : "hole.jpg");
            form.Add(new ByteArrayContent(video ?? new byte[0]), "video", video == null ? "\"\"" : "hole.mp4");
            return form;
        }

        private static HoleInfo Hole(long courseId, int holeNo)
        {
            using (var holes = new BLHoleInfo())
            {
                // Returns null when the course has no hole with that number, which the tests use
                // to prove that nothing was saved.
                return holes.GetHoleByCourseIdAndHoleNo(new HoleInfo { Course_ID = courseId, HoleNo = holeNo });
            }
        }

        /// <summary>A new course with hole 1 made through HoleInfo/Create, with two targets, an image and a video.</summary>
        private static HoleInfo CreateHole(Site site, out long courseId)
        {
            courseId = CourseTests.CreateCourse(site, "Hole" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The two targets go in as parallel comma-separated lists: Bunker at latitude 1.5 and
            // longitude 3.5, Tree at 2.5 and 4.5. Handicamp 3 and Par 4 are checked again later.
            var response = site.Post("HoleInfo/Create", Form(Image, Video, "CourseId", courseId.ToString(), "HoleNo", "1",
                "Par", "4", "Yardage", "400", "Handicamp", "3", "Longitude", "10.5", "Latitude", "20.25", "TextDesc", "Dogleg left",
                "TargetNames", "Bunker,Tree", "TargetLatitudes", "1.5,2.5", "TargetLongitudes", "3.5,4.5"));
            // A successful create redirects back to the create form.
            Assert.Equal("/HoleInfo/Create", Site.Location(response));
            return Hole(courseId, 1);
        }

        [Fact]
        public void CreatedHoleIsListedAndDetailedWithItsTargetsAndFilesNamedAfterItsId()
        {
            Site site = Site.LoggedIn();
            long courseId;
            HoleInfo hole = CreateHole(site, out courseId);
            // Files are named after the hole's database id, with the uploaded extension. For
            // example, id 42 gives Content/hole-images/42.jpg and Content/hole-videos/42.mp4.
            Assert.Equal("Content/hole-images/" + hole.ID + ".jpg", hole.ImageUrl);
            Assert.Equal("Content/hole-videos/" + hole.ID + ".mp4", hole.VideoUrl);
            // Fetching the stored image URL must return exactly the bytes that were uploaded.
            Assert.Equal(Image, site.Get(hole.ImageUrl).Content.ReadAsByteArrayAsync().Result);
            Assert.Contains("--Select--", site.Page("HoleInfo"));
            // The course's first list page must link to the new hole's details by its id.
            Assert.Contains("HoleInfo/Details?id=" + hole.ID, site.Page("HoleInfo/PartialList?courseId=" + courseId + "&pageNumber=1"));
            string details = site.Page("HoleInfo/Details?id=" + hole.ID + "&courseId=" + courseId);
            Assert.Contains("Dogleg left", details);
            // Each target row shows the name, then the longitude, then the latitude, each with
            // eight decimals. For example, longitude 3.5 renders as 3.50000000.
            Assert.Contains("<td>Bunker</td><td>3.50000000</td><td>1.50000000</td>", details);
            Assert.Contains("<td>Tree</td>", details);
        }

        [Fact]
        public void CreateRefusesAnImageOfAnotherTypeAndSavesNothing()
        {
            Site site = Site.LoggedIn();
            long courseId = CourseTests.CreateCourse(site, "Hole" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(courseId.ToString()), "CourseId");
            form.Add(new StringContent("1"), "HoleNo");
            // The image is named hole.aspx and must be refused. The response carries no Location,
            // shows the error text, and afterwards the course has no hole 1.
            form.Add(new ByteArrayContent(Image), "image", "hole.aspx");
            form.Add(new ByteArrayContent(new byte[0]), "video", "\"\"");
            var response = site.Post("HoleInfo/Create", form);
            Assert.Null(Site.Location(response));
            Assert.Contains("Unable to save the hole info.", response.Content.ReadAsStringAsync().Result);
            Assert.Null(Hole(courseId, 1));
        }

        [Fact]
        public void EditUpdatesListedTargetsAddsThoseWithoutIdAndDropsTheRest()
        {
            Site site = Site.LoggedIn();
            long courseId;
            HoleInfo hole = CreateHole(site, out courseId);
            string edit = site.Page("HoleInfo/Edit?id=" + hole.ID + "&courseId=" + courseId);
            // Reads the value of the txtTargetId input from the edit page, a comma-separated list
            // of target ids, and keeps the first one, Bunker's.
            string ids = edit.Split(new[] { "name=\"txtTargetId\" value=\"" }, StringSplitOptions.None)[1].Split('"')[0];
            string bunker = ids.Split(',')[0];
            // The edit posts no new files but sends the current URLs in txtPic and txtVideoUrl.
            // txtTargetId holds Bunker's id followed by an empty slot. So the first target is
            // updated to Deep bunker, Pond has no id and is added, and Tree is not listed at all,
            // so it is expected to disappear.
            var response = site.Post("HoleInfo/Edit/" + hole.ID, Form(null, null, "txtPic", hole.ImageUrl, "txtVideoUrl", hole.VideoUrl,
                "ddlActiveCourses", courseId.ToString(), "txtPar", "5", "txtYardage", "420", "txtHandicamp", "2",
                "txtHoleLongi", "11.5", "txtHoleLati", "21.5", "txtTextDesc", "Straight",
                "txtTargetId", bunker + ",", "txtTarget", "Deep bunker,Pond", "txtLongi", "3.6,5.5", "txtLati", "1.6,6.5"));
            // A saved edit redirects to the edit page with both the hole id and the course id in
            // the query string.
            Assert.Equal("/HoleInfo/Edit?id=" + hole.ID + "&courseId=" + courseId, Site.Location(response));
            using (var courses = new BLCourseInfo())
            {
                var rows = courses.GetCourseDetail(new CourseInfo { ID = courseId });
                Assert.Equal(new[] { "Deep bunker", "Pond" }, rows.Select(r => r.Title));
                // The updated target keeps its original id, so it was changed in place and not
                // recreated.
                Assert.Equal(long.Parse(bunker), rows[0].TargetID);
                Assert.Equal(6.5m, rows[1].TargetLatitude);
                Assert.Equal(5m, rows[0].Par);
                // The image URL survives an edit that uploads no new file.
                Assert.Equal(hole.ImageUrl, rows[0].ImageUrl);
            }
        }

        [Fact]
        public void DeleteImageAndVideoClearTheFieldsAndRemoveTheFilesThenDeleteRemovesTheHole()
        {
            Site site = Site.LoggedIn();
            long courseId;
            HoleInfo hole = CreateHole(site, out courseId);
            string edit = "HoleInfo/Edit?id=" + hole.ID + "&courseId=" + courseId;
            // Both file deletes are posted from the edit page with the hole id and that file's
            // URL, and each answers with plain text.
            Assert.Equal("Image deleted successfully !", site.PostFromPage(edit, "HoleInfo/DeleteImage", "id", hole.ID.ToString(), "imageUrl", hole.ImageUrl).Content.ReadAsStringAsync().Result);
            Assert.Equal("Video deleted successfully !", site.PostFromPage(edit, "HoleInfo/DeleteVideo", "id", hole.ID.ToString(), "videoUrl", hole.VideoUrl).Content.ReadAsStringAsync().Result);
            HoleInfo after = Hole(courseId, 1);
            Assert.True(string.IsNullOrEmpty(after.ImageUrl));
            Assert.True(string.IsNullOrEmpty(after.VideoUrl));
            // After the deletes, both old URLs give 404, so the files themselves were removed and
            // not just unlinked from the hole.
            Assert.Equal(HttpStatusCode.NotFound, site.Get(hole.ImageUrl).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, site.Get(hole.VideoUrl).StatusCode);
            string list = "HoleInfo/PartialList?courseId=" + courseId + "&pageNumber=1";
            // The hole delete is posted from the course's list page. Afterwards no hole 1 is found
            // for the course.
            Assert.Equal("Hole info deleted successfully !", site.PostFromPage(list, "HoleInfo/Delete/" + hole.ID).Content.ReadAsStringAsync().Result);
            Assert.Null(Hole(courseId, 1));
        }

        [Fact]
        public void BulkUploadCreatesTheHoleOnceWithATargetPerRowAndRefusesABrokenFile()
        {
            Site site = Site.LoggedIn();
            long courseId = CourseTests.CreateCourse(site, "Upload" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Both JSON rows share every hole field, including HoleNo 7, and differ only in the
            // target. The second row has no target coordinates.
            string row = "{\"CourseID\":" + courseId + ",\"HoleNo\":7,\"Longitude\":1.5,\"Latitude\":2.5,\"Par\":3,\"Yardage\":150,\"Handicamp\":9,";
            string json = "[" + row + "\"Target\":\"Green\",\"TargetLongitude\":1.1,\"TargetLatitude\":2.2}," + row + "\"Target\":\"Lake\"}]";
            var form = new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes(json)), "file", "holes.json" } };
            // A good upload answers with a page that links back to the list.
            Assert.Contains("Back to the list", site.Post("HoleInfo/BulkUploadHoleInfo", form).Content.ReadAsStringAsync().Result);
            using (var courses = new BLCourseInfo())
            {
                var rows = courses.GetCourseDetail(new CourseInfo { ID = courseId });
                Assert.Equal(new[] { "Green", "Lake" }, rows.Select(r => r.Title));
                // Both targets share a single hole id, so the repeated HoleNo 7 was inserted as
                // one hole.
                Assert.Single(rows.Select(r => r.HoleID).Distinct());
                Assert.Equal(150m, rows[0].Yardage);
            }
            // A truncated JSON array must produce the invalid-format message in the response.
            var broken = new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes("[{\"CourseID\":")), "file", "holes.json" } };
            Assert.Contains("Invalid file format", site.Post("HoleInfo/BulkUploadHoleInfo", broken).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void HoleByNumberAndAvailabilityAnswerForTheCoursesHoles()
        {
            Site site = Site.LoggedIn();
            long courseId;
            HoleInfo hole = CreateHole(site, out courseId);
            // Par is read back as decimal 4 and Handicamp as int 3, matching the strings posted by
            // CreateHole.
            Assert.Equal(4m, hole.Par);
            Assert.Equal(3, hole.Handicamp);
            using (var holes = new BLHoleInfo())
            {
                // Availability is expected to be true for the created hole 1 and false for hole 2,
                // which was never made.
                Assert.True(holes.CheckHoleAvailability(courseId, 1));
                Assert.False(holes.CheckHoleAvailability(courseId, 2));
            }
            Assert.Null(Hole(courseId, 2));
        }
    }
}
