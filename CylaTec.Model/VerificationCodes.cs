using System;

namespace CylaTec.Model
{
    /// <summary>
    /// This is for verification code table.
    /// </summary>
    [Serializable]
    public class VerificationCodes
    {
        /// <summary>
        /// Gets or sets the id of the row.
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// Gets or sets the unique verification code.
        /// </summary>
        public System.Guid VerificationCode { get; set; }
        /// <summary>
        /// Gets or sets the status id of the verification code.
        /// </summary>
        public byte Status_ID { get; set; }
        /// <summary>
        /// Gets or sets the date time the verification code was generated.
        /// </summary>
        public System.DateTime GeneratedOn { get; set; }
        /// <summary>
        /// Gets or sets the user id of the user the verification code was sent.
        /// </summary>
        public long User_ID { get; set; }
    }
}
