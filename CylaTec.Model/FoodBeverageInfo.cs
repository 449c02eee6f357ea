/*
 * Holds one food and beverage entry for a course: title, display timing text, HTML content, upload
 * path, three call numbers, status and audit fields.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class FoodBeverageInfo
    {
        public long ID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// WhenToShow is free text; this class enforces no type or range on it.
        /// </summary>
        public string WhenToShow { get; set; }
        public string RawHtml { get; set; }
        public string UploadPath { get; set; }
        public string CallNo1 { get; set; }
        public string CallNo2 { get; set; }
        public string CallNo3 { get; set; }
        public byte Status_ID { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
        public long CourseID { get; set; }
        public string Course { get; set; }
        public long SNo { get; set; }
        public long TotalPages { get; set; }
    }
}
