/*
 * Models one course for entry and listing. Name, address and header color carry DataAnnotations
 * Required rules, and SNo and TotalPages sit beside the course fields as plain numbers. Validation
 * happens only when a validator or model binder inspects the attributes. The setters themselves
 * accept any value, including null.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace CylaTec.Model
{
    [Serializable]
    public class CourseInfo
    {
        /// <summary>
        /// SNo and TotalPages are ordinary long properties with no annotations and default to 0.
        /// Nothing in this type computes them.
        /// </summary>
        private long pSNo;
        
        private long pTotalPages;
        private long pID;
        private string pName;
        private string pAddress;
        private string pHeaderColor;
        private byte pStatus_ID;
        private DateTime pCreatedOn;
        private long pCreatedBy;
        private DateTime pModifiedOn;
        private long pModifiedBy;
        private Int16 pHoleCount;
        private string pUniqueURL;

        public long SNo
        {
            get { return pSNo; }
            set { pSNo = value; }
        }
        public long TotalPages
        {
            get { return pTotalPages; }
            set { pTotalPages = value; }
        }
        public long ID
        {
            get { return pID; }
            set { pID = value; }
        }
        /// <summary>
        /// By default, Required fails on null, empty and whitespace-only strings and reports the
        /// message given here.
        /// </summary>
        [Required(ErrorMessage = "Course name is required field.")]
        public string Name
        {
            get { return pName; }
            set { pName = value; }
        }

        [Required(ErrorMessage = "Course address is required field.")]
        public string Address
        {
            get { return pAddress; }
            set { pAddress = value; }
        }
        
        [Required(ErrorMessage = "Course header back color is required field.")]
        public string HeaderColor
        {
            get { return pHeaderColor; }
            set { pHeaderColor = value; }
        }
        public byte Status_ID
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
        public Int16 HoleCount
        {
            get { return pHoleCount; }
            set { pHoleCount = value; }
        }
        /// <summary>
        /// UniqueURL has no Required rule, so it may stay null and still pass validation.
        /// </summary>
        public string UniqueURL
        {
            get { return pUniqueURL; }
            set { pUniqueURL = value; }
        }

    }
}
