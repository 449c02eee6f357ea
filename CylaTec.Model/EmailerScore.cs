/*
 * Shapes a player's score summary as a list of per-hole records. EmailerScore holds the player's
 * name, email and two Hdcp values as text, and its HoleData list holds one ClsHoleData per hole.
 * PlayerHoleScoring keeps the same player fields with a DataTable instead, and unlike it, this
 * type is not marked serializable. HoleData starts as null, so a caller must assign a list before
 * adding to it or looping over it.
 */
using System.Web;
using System.Collections.Generic;

namespace CylaTec.Model
{
    public class EmailerScore
    {
        private string pPlayerName;
        private string pPlayerEmail;
        /// <summary>
        /// Both Hdcp values are strings, so no numeric format or range is enforced here.
        /// </summary>
        private string pPlayerHdcpIndex;
        private string pPlayerCourseHdcp;
        private List<ClsHoleData> pHoleData;

        public string PlayerName
        {
            get { return pPlayerName; }
            set { pPlayerName = value; }
        }

        public string PlayerEmail
        {
            get { return pPlayerEmail; }
            set { pPlayerEmail = value; }
        }

        public string PlayerHdcpIndex
        {
            get { return pPlayerHdcpIndex; }
            set { pPlayerHdcpIndex = value; }
        }

        public string PlayerCourseHdcp
        {
            get { return pPlayerCourseHdcp; }
            set { pPlayerCourseHdcp = value; }
        }

        public List<ClsHoleData> HoleData
        {
            get { return pHoleData; }
            set { pHoleData = value; }
        }

    }
    /// <summary>
    /// HoleNo, Par and Yardage are ints, while Stokes, Score, Putts, Gir and TeeShots stay raw
    /// strings. The GetIntFromString classes turn such text into numbers and return 0 for anything
    /// they cannot parse.
    /// </summary>
    public class ClsHoleData
    {
        private int pHoleNo;
        private int pPar;
        private string pStokes;
        private string pScore;
        private string pPutts;
        private string pGir;
        private string pTeeShots;
        private int pYardage;
        private string pImageUrl;
        private string pVideoUrl;
        private string pTextDesc;
        public int HoleNo
        {
            get { return pHoleNo; }
            set { pHoleNo = value; }
        }

        public int Par
        {
            get { return pPar; }
            set { pPar = value; }
        }

        public string Stokes
        {
            get { return pStokes; }
            set { pStokes = value; }
        }

        public string Score
        {
            get { return pScore; }
            set { pScore = value; }
        }

        public string Putts
        {
            get { return pPutts; }
            set { pPutts = value; }
        }

        public string Gir
        {
            get { return pGir; }
            set { pGir = value; }
        }

        public string TeeShots
        {
            get { return pTeeShots; }
            set { pTeeShots = value; }

        }

        public int Yardage
        {
            get { return pYardage; }
            set { pYardage = value; }
        }

        public string ImageUrl
        {
            get { return pImageUrl; }
            set { pImageUrl = value; }
        }

        public string VideoUrl
        {
            get { return pVideoUrl; }
            set { pVideoUrl = value; }
        }

        public string TextDesc
        {
            get { return pTextDesc; }
            set { pTextDesc = value; }
        }

    }

}
