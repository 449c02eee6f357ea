/*
 * Combines a drop-down item, given by Value, Text and Selected, with a full course record in one
 * serializable object. The two halves are independent: setting ID or Name does not fill Value or
 * Text. Whoever builds an instance has to copy those values across.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace CylaTec.Model
{
     [Serializable]
    public class CourseDetailForDdl
    {
        private string pValue;
        private string pText;
        /// <summary>
        /// Selected is an int rather than a bool, so which numbers mean selected is decided by the
        /// code that reads it. It defaults to 0.
        /// </summary>
        private int pSelected;
        
        private long pID;
        private string pName;
        private string pAddress;
        private string pHeaderColor;
        /// <summary>
        /// HoleCount and Status_ID are Int16 here, while CourseInfo stores Status_ID as a byte.
        /// Copying into CourseInfo therefore needs an explicit cast, and in an unchecked context
        /// values outside 0 to 255 wrap around.
        /// </summary>
        private Int16 pHoleCount;
        private Int16 pStatus_ID;
        private DateTime pCreatedOn;
        private long pCreatedBy;
        private DateTime pModifiedOn;
        private long pModifiedBy;

        public string Value
        {
            get { return pValue; }
            set { pValue = value; }
        }
        public string Text
        {
            get { return pText; }
            set { pText = value; }
        }
        public int Selected
        {
            get { return pSelected; }
            set { pSelected = value; }
        }
        public long ID
        {
            get { return pID; }
            set { pID = value; }
        }
        public string Name
        {
            get { return pName; }
            set { pName = value; }
        }
        public string Address
        {
            get { return pAddress; }
            set { pAddress = value; }
        }
        public string HeaderColor
        {
            get { return pHeaderColor; }
            set { pHeaderColor = value; }
        }
        public Int16 HoleCount
        {
            get { return pHoleCount; }
            set { pHoleCount = value; }
        }
        public Int16 Status_ID
        {
            get { return pStatus_ID; }
            set { pStatus_ID = value; }
        }
        public DateTime CreatedOn
        {
            get { return pCreatedOn; }
            set { pCreatedOn = value; }
        }
        public long CreatedBy
        {
            get { return pCreatedBy; }
            set { pCreatedBy = value; }
        }
        public DateTime ModifiedOn
        {
            get { return pModifiedOn; }
            set { pModifiedOn = value; }
        }
        public long ModifiedBy
        {
            get { return pModifiedBy; }
            set { pModifiedBy = value; }
        }

    }
}
