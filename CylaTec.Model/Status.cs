/*
 * Pairs a short status id with its title.
 */
namespace CylaTec.Model
{
    [System.Serializable]
    public class Status
    {
        public short ID { get; set; }
        public string Title { get; set; }
    }
}
