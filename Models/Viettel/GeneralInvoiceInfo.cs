/*
 * Header fields of a Viettel invoice: strings for template, series, currency and adjustment, with
 * nullable flags and amount left unset.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class GeneralInvoiceInfo
    {
        public string InvoiceType { get; set; }
        public string TemplateCode { get; set; }
        public string InvoiceSeries { get; set; }
        public string CurrencyCode { get; set; }
        public string AdjustmentType { get; set; }
        public bool? PaymentStatus { get; set; }
        public bool? CusGetInvoiceRight { get; set; }
        public int? AdjustAmount20 { get; set; }
    }
}
