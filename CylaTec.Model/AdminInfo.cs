/*
 * Holds one administrator record as a plain mutable object. Each public property reads and writes
 * exactly one private backing field, with no validation, conversion or change tracking. Callers
 * set every value themselves, and any member left unset keeps its type default: null strings, zero
 * numbers and DateTime.MinValue.
 */
using System;
using System.Web;

namespace CylaTec.Model
{
    /// <summary>
    /// Marking the type serializable lets runtime serializers copy its private fields by name, so
    /// renaming a field changes the stored shape of instances serialized earlier.
    /// </summary>
    [Serializable]
    public class AdminInfo
    {

        private long pID;
        private string pFirstName;
        private string pMiddleName;
        private string pLastName;
        private string pEmail;
        private string pPassword;
        private long pRoles_ID;
        /// <summary>
        /// A byte holds only 0 to 255, so any status code assigned here must fit that range.
        /// </summary>
        private byte pStatus_ID;
        private DateTime pCreatedOn;
        private long pCreatedBy;
        private DateTime pModifiedOn;
        private long pModifiedBy;

        public long ID
        {
            get { return pID; }
            set { pID = value; }
        }
        public string FirstName
        {
            get { return pFirstName; }
            set { pFirstName = value; }
        }
        public string MiddleName
        {
            get { return pMiddleName; }
            set { pMiddleName = value; }
        }
        public string LastName
        {
            get { return pLastName; }
            set { pLastName = value; }
        }
        public string Email
        {
            get { return pEmail; }
            set { pEmail = value; }
        }
        public string Password
        {
            get { return pPassword; }
            set { pPassword = value; }
        }
        public long Roles_ID
        {
            get { return pRoles_ID; }
            set { pRoles_ID = value; }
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
    }
}
