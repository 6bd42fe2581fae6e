/*
 * Plain data shapes for tax figures with no behavior; every amount is a nullable double, so a
 * missing figure stays null rather than zero.
 */
using System.Web;

namespace ConnectInvoice.Models
{
    public class TaxTotalPaymentsViewModel
    {
        /// <summary>
        /// The rate is kept as text, unlike the numeric amounts beside it.
        /// </summary>
        public string taxRate { get; set; }
        public double? taxAmount { get; set; }
        public double? amountExcludeTax { get; set; }
        public double? amountTotal { get; set; }
    }
    public class TaxDetail
    {
        public double? Value { get; set; }
        public double? AmountExcludeTax { get; set; }
        public double? Amount { get; set; }
    }
    public class TaxRateAmountDataModel
    {
        public double? VatTax { get; set; }

        /// <summary>
        /// VatTax0 reuses the VatTax10 type, which holds only a nullable Value.
        /// </summary>
        public VatTax10 VatTax0 { get; set; }
        public VatTax10 VatTax10 { get; set; }
    }
    public class VatTax10
    {
        public double? Value { get; set; }
    }
}
