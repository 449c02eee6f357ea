/*
 * Holds a role's id, title and byte status.
 */
using System;
namespace CylaTec.Model
{
    [System.Serializable]
    public class Roles
    {
        public long ID { get; set; }
        public string Title { get; set; }
        public byte Status_ID { get; set; }
    }
}
