/*
 * Plain data holder with a numeric Id stored as double, plus Ma and Ten strings.
 */
namespace ConnectInvoice
{
    public class Thue
    {
        public double Id { get; set; }
        public string Ma { get; set; }
        public string Ten { get; set; }
    }

}
