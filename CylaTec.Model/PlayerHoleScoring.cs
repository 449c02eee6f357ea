/*
 * Holds one player's details as text plus their per-hole rows in a DataTable. The type is marked
 * serializable, so the whole object, table included, can be serialized.
 */
using System;
using System.Web;
using System.Data;

namespace CylaTec.Model
{
    [Serializable]
    public class PlayerHoleScoring
    {
        private string pPlayerName;
        private string pPlayerEmail;
        private string pPlayerHdcpIndex;
        private string pPlayerCourseHdcp;
        /// <summary>
        /// HoleData is null until assigned, and this type does not fix its columns. Readers depend
        /// on whatever schema the caller built.
        /// </summary>
        private DataTable pHoleData;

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

        public DataTable HoleData
        {
            get { return pHoleData; }
            set { pHoleData = value; }
        }

    }
}
