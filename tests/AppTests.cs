/*
 * Integration tests for BLApp. A class fixture builds one course through the business classes,
 * with two holes, targets, a food offer, a promo message and an instructor. Each test then reads
 * that data back through BLApp and compares whole columns of the returned DataTables. The course
 * name and URL carry a random suffix, so repeated runs against the same database do not collide.
 */
using System;
using System.Data;
using System.Linq;
using CylaTec.BusinessLogic;
using CylaTec.Model;
using Xunit;

namespace CylaTec.Tests
{
    /// <summary>A course with two holes (the first with two targets), an offer, a promo message and an instructor, made through the business classes.</summary>
    public class AppCourse
    {
        /// <summary>
        /// Set once in the constructor by looking the course up through its unique URL, which
        /// equals Name.
        /// </summary>
        public readonly long Id;
        /// <summary>
        /// The eight hex characters taken from a new Guid make the name, and so the URL, distinct
        /// on each run.
        /// </summary>
        public readonly string Name = "App" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public AppCourse()
        {
            using (var courses = new BLCourseInfo())
            {
                // UniqueURL is set to Name so that GetCourseIdByUrl can find the new course's id
                // straight afterwards.
                courses.AddNewCourse(new CourseInfo { Name = Name, Address = "1 App Road", HeaderColor = "#123456", HoleCount = 2, UniqueURL = Name }, "");
                Id = courses.GetCourseIdByUrl(Name);
            }
            using (var holes = new BLHoleInfo())
            {
                // Hole 2 is created before hole 1, so the ordered results checked later cannot
                // come from insertion order.
                holes.CreateNewHole(new CreateHoleInfo { CourseId = Id, HoleNo = 2, Par = 3, Yardage = 150, TextDesc = "Short",
                    ImageUrl = "", VideoUrl = "", TargetNames = "", TargetLatitudes = "", TargetLongitudes = "" });
                // Hole 1 takes two targets as parallel comma-separated lists: Bunker with latitude
                // 1 and longitude 3, Green with 2 and 4. Hole 2 has no targets.
                holes.CreateNewHole(new CreateHoleInfo { CourseId = Id, HoleNo = 1, Par = 4, Yardage = 400, TextDesc = "Long",
                    ImageUrl = "Content/hole-images/#.png", VideoUrl = "", TargetNames = "Bunker,Green", TargetLatitudes = "1,2", TargetLongitudes = "3,4" });
            }
            using (var food = new BLFoodBeverage())
            {
                food.AddFoodAndBeverageOrder(new FoodBeverageInfo { Title = "Halfway snack", RawHtml = "<p>Hot dog</p>", CourseID = Id, WhenToShow = "Hole 9" });
            }
            using (var messages = new BLPromoMessage())
            {
                messages.AddPromoMessage(new FlashMessageInfo { Title = "Two for one", RawHtml = "<b>Today</b>", CourseID = Id });
            }
            using (var instructors = new BLInstructorInfo())
            {
                instructors.AddNewInstructor(new InstrcutorInfo { Name = "Pat Pro", Email = "pat@example.com", ContactNo = "555-0101", CourseID = Id });
            }
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one AppCourse for every test in this class and pass it to
    /// the constructor.
    /// </summary>
    public class AppTests : IClassFixture<AppCourse>
    {
        private readonly AppCourse course;
        private readonly BLApp app = new BLApp();

        public AppTests(AppCourse course)
        {
            this.course = course;
        }

        /// <summary>
        /// Collects one column's values in row order, so that a whole column can be compared with
        /// an object array.
        /// </summary>
        private static object[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[name]).ToArray();
        }

        [Fact]
        public void CourseReturnsTheCoursesRow()
        {
            DataTable table = app.Course(course.Id);
            Assert.Equal(new object[] { course.Name }, Column(table, "Name"));
            Assert.Equal("#123456", table.Rows[0]["HeaderColor"]);
        }

        [Fact]
        public void HoleListForScoringIsInHoleOrderWithTheScorecardFields()
        {
            DataTable table = app.GetHoleListForScoring(course.Id);
            // The holes come back as 1 then 2 even though hole 2 was inserted first. Their Par
            // values, 4 and 3, follow the same order.
            Assert.Equal(new object[] { 1, 2 }, Column(table, "HoleNo"));
            Assert.Equal(new object[] { 4, 3 }, Column(table, "Par"));
            Assert.Equal(new object[] { "Long", "Short" }, Column(table, "TextDesc"));
            // Only the ending is checked, because hole 1's stored image URL contains a placeholder
            // before .png.
            Assert.EndsWith(".png", (string)table.Rows[0]["ImageUrl"]);
        }

        [Fact]
        public void HoleTargetListAndHoleListWithTargetsGiveEachHoleWithItsTargets()
        {
            // Both queries are expected to give one row per target, Bunker and Green on hole 1.
            // Hole 2 still gives one row even though it has no target, and that row's Title is
            // DBNull.
            foreach (DataTable table in new[] { app.GetHoleTargetList(course.Id), app.HoleListWithTargets(course.Id) })
            {
                Assert.Equal(new object[] { "Bunker", "Green", DBNull.Value }, Column(table, "Title"));
                Assert.Equal(new object[] { 1, 1, 2 }, Column(table, "HoleNo"));
            }
        }

        [Fact]
        public void PromoMessagesFoodOrderAndInstructorsAreThoseOfTheCourse()
        {
            Assert.Equal(new object[] { "Two for one" }, Column(app.GetPromoMessages(course.Id), "Title"));
            Assert.Equal(new object[] { "<p>Hot dog</p>" }, Column(app.GetFoodOrder(course.Id), "RawHtml"));
            Assert.Equal(new object[] { "Pat Pro" }, Column(app.GetInstructorsByCourse(course.Id), "Name"));
            // An id far beyond the fixture's course still gives a table, but an empty one, so
            // Column returns an empty array.
            Assert.Empty(Column(app.GetFoodOrder(course.Id + 100000), "RawHtml"));
        }

        [Fact]
        public void SavedRoundIsReadBackForThatPlayerAndDateOnly()
        {
            // A fresh email on each run means only the round saved in this test can match the
            // lookup.
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            DateTime day = new DateTime(2026, 6, 1);
            // SaveGameRound reports success as a bool. The RoundData JSON is expected back
            // unchanged.
            Assert.True(app.SaveGameRound(new GameRoundInfo { RoundNo = 1, Course = course.Id, PlayingDate = day, PlayerName = "Sam",
                PlayerEmail = email, IP = "127.0.0.1", IMEI = "35", MobileNo = "555", RoundData = "{\"1\":4}" }));
            DataTable rounds = app.GetCurrentRounds("Sam", email, day);
            Assert.Equal(new object[] { "{\"1\":4}" }, Column(rounds, "RoundData"));
            Assert.Equal(course.Id, rounds.Rows[0]["Course"]);
            // The next day gives no rows, so the playing date is part of the lookup and not just
            // the player.
            Assert.Equal(0, app.GetCurrentRounds("Sam", email, day.AddDays(1)).Rows.Count);
        }
    }
}
