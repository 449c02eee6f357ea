/*
 * Holds one target point on a hole, linked by Hole_ID, with decimal coordinates, a status and
 * created and modified audit fields.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class TargetInfo
    {
        public long ID { get; set; }
        public string Title { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public long Hole_ID { get; set; }
        public Int16 Status_ID { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
    }
}
