using System;

namespace CylaTec.Model
{
    /// <summary>
    /// this is for update hole param class.
    /// </summary>
    [Serializable]
    public class UpdateHole
    {
        /// <summary>
        /// Gets or sets the id of the hole to update.
        /// </summary>
        public long HoleId { get; set; }
        /// <summary>
        /// Gets or sets the id of the course.
        /// </summary>
        public long CourseId { get; set; }
        /// <summary>
        /// Gets or sets the concatenated target names by comma.
        /// </summary>
        public string TargetNames { get; set; }
        /// <summary>
        /// Gets or sets the yardage of the hole.
        /// </summary>
        public int Yardage { get; set; }
        /// <summary>
        /// Gets or sets the concatenated target ids by comma.
        /// </summary>
        public string TargetIds { get; set; }
        /// <summary>
        /// Gets or sets the targets' respective concatenated longitudes by column.
        /// </summary>
        public string TargetLongitude { get; set; }
        /// <summary>
        /// Gets or sets the targets' respective concatenated latitudes by comma.
        /// </summary>
        public string TargetLatitude { get; set; }
        /// <summary>
        /// Gets or sets the url for the image to upload.
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Gets or sets the video to upload.
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// Gets or sets the par of the hole.
        /// </summary>
        public int Par { get; set; }
        /// <summary>
        /// Gets or sets the longitude of the hole.
        /// </summary>
        public double Longitude { get; set; }
        /// <summary>
        /// Gets or sets the latitude of the hole.
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// Gets or sets the user id of the user who processed/executed the update.
        /// </summary>
        public long ModifiedBy { get; set; }
        /// <summary>
        /// Gets or sets the handicap for the course.
        /// </summary>
        public int Handicamp { get; set; }
        /// <summary>
        /// Gets or sets the text description for the hole.
        /// </summary>
        public string TextDesc { get; set; }
    }
}
