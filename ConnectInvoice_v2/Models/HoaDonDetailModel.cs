/*
 * Flat data holder for one invoice line: product code, name, unit, price, quantity, discount, VAT
 * and totals.
 */
namespace ConnectInvoice.Models
{
    public class HoaDonDetailViewModel
    {
        public string Id68 { set; get; }
        public string Inv_productCode { set; get; }
        public string Inv_productName { set; get; }
        public string Inv_unitCode { set; get; }
        /// <summary>
        /// Only the unit price is non-nullable, so an unset price reads as 0 while the other
        /// amounts stay null.
        /// </summary>
        public double Inv_unitPrice { set; get; }
        public double? Sl { set; get; }
        public double? Inv_discountPercentage { set; get; }
        public double? Inv_discountAmount { set; get; }
        public double? Inv_vatPercentage { set; get; }
        public double? Inv_vatAmount { set; get; }
        public double? Inv_TotalAmountAfterTax { set; get; }
        public double? Inv_TotalAmountWithoutTax { set; get; }
        public double? Inv_totalAmount { set; get; }
        public int? Lhhoa { set; get; }
    }
}
