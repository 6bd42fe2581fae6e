/*
 * One tax-rate group: the taxable base and tax amount at a rate, a boolean flag for each amount,
 * and an exemption reason.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class TaxBreakdowns
    {
        public decimal? TaxPercentage { get; set; }
        public decimal? TaxableAmount { get; set; }
        public decimal? TaxAmount { get; set; }
        public bool? TaxableAmountPos { get; set; }
        public bool? TaxAmountPos { get; set; }
        public string TaxExemptionReason { get; set; }
    }
}
