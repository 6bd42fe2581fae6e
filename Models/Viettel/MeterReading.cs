/*
 * Records a named meter's previous and current index, a factor and an amount, all optional
 * integers.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class MeterReading
    {
        public string MeterName { get; set; }
        public int? PreviousIndex { get; set; }
        public int? CurrentIndex { get; set; }
        public int? Factor { get; set; }
        public int? Amount { get; set; }
    }
}
