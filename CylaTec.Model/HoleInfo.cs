/*
 * Describes a stored hole record with decimal coordinates, par and yardage, its owning course id,
 * a status and created and modified audit fields.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class HoleInfo
    {
        public string TextDesc { get; set; }
        public long ID { get; set; }
        public decimal HoleNo { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public decimal Par { get; set; }
        public decimal Yardage { get; set; }
        public string ImageUrl { get; set; }
        public long Course_ID { get; set; }
        /// <summary>
        /// Status_ID is Int16 here, while FlashMessageInfo and Roles use byte for a field of the
        /// same name.
        /// </summary>
        public Int16 Status_ID { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
        public string VideoUrl { get; set; }
        public int Handicamp { get; set; }
    }
}
