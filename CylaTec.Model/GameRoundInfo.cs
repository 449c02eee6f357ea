/*
 * Records one played round: round number, course, date, player contact details, device
 * identifiers, status and the round's data as a single string.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class GameRoundInfo
    {
        /// <summary>
        /// ID is decimal here, while RoundNo and Course are long.
        /// </summary>
        public decimal ID { get; set; }
        public long RoundNo { get; set; }
        public long Course { get; set; }
        public DateTime PlayingDate { get; set; }
        public string PlayerName { get; set; }
        public string PlayerEmail { get; set; }
        public string IP { get; set; }
        public string IMEI { get; set; }
        public string MobileNo { get; set; }
        public short StatusId { get; set; }
        public string RoundData { get; set; }
    }
}
