/*
 * A simple lookup entry pairing a numeric Id with Ma and Ten strings.
 */
namespace ConnectInvoice.Data
{
    public class PhuongThucThanhToan
    {
        public int Id { get; set; }
        public string Ma { get; set; }
        public string Ten { get; set; }
    }
}
