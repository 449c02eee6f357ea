/*
 * Holds one instructor's name, email and contact number with the course id and name, a status, and
 * SNo and TotalPages for listing.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class InstrcutorInfo
    {
        public long ID { get; set; }
        public long CourseID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ContactNo { get; set; }
        public string Course { get; set; }
        public short StatusID { get; set; }
        public long SNo { get; set; }
        public long TotalPages { get; set; }
    }
}
