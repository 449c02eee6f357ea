/*
 * Combines a hole's fields with its course's name and address, and carries SNo and TotalPages on
 * each instance.
 */
namespace CylaTec.Model
{
    [System.Serializable]
    public class DetailedHoleInfo
    {
        public long SNo { get; set; }
        public long HoleID { get; set; }
        /// <summary>
        /// Unlike CreateHoleInfo, the numeric hole fields here are decimal, so values pass between
        /// int, double and decimal across these models.
        /// </summary>
        public decimal HoleNo { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public decimal Par { get; set; }
        public decimal Yardage { get; set; }
        public string ImageUrl { get; set; }
        public long Course_ID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int TotalPages { get; set; }
    }
}
