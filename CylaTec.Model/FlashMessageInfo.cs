/*
 * Holds one flash message tied to a course: its title, HTML body, upload path, status and created
 * and modified audit fields.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class FlashMessageInfo
    {
        public long CourseID { get; set; }
        public long ID { get; set; }
        public string Title { get; set; }
        public string Course { get; set; }
        public string RawHtml { get; set; }
        public string UploadPath { get; set; }
        public byte Status_ID { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
        /// <summary>
        /// SNo and TotalPages sit on each instance, so the paging total is repeated on every
        /// record.
        /// </summary>
        public long SNo { get; set; }
        public long TotalPages { get; set; }

    }
}
