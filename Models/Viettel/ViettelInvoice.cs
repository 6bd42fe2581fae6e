/*
 * Gathers a full invoice: single general, buyer, seller and summary sections, plus lists of
 * payments, line items, metadata, meter readings and tax breakdowns. No member is initialised
 * here, so each one stays null until it is assigned.
 */
using ConnectInvoice.Data;
using System.Collections.Generic;

namespace ConnectInvoice.Models.Viettel
{
    public class ViettelInvoice
    {
        public GeneralInvoiceInfo GeneralInvoiceInfo { get; set; }
        public BuyerInfo BuyerInfo { get; set; }
        public SellerInfo SellerInfo { get; set; }
        public List<Payments> Payments { get; set; }
        public List<ItemInfo> ItemInfo { get; set; }
        public List<Metadata> Metadata { get; set; }
        public List<MeterReading> MeterReading { get; set; }
        public SummarizeInfo SummarizeInfo { get; set; }
        public List<TaxBreakdowns> TaxBreakdowns { get; set; }
    }
}
