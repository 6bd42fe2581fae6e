/*
 * A simple lookup entry pairing a numeric Id with a Ten string.
 */
namespace ConnectInvoice.Data
{
    public class TrangThai
    {
        public int Id { get; set; }
        public string Ten { get; set; }
    }
}
