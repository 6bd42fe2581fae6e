/*
 * Holds an invoice id, an invoice number and a link, all as strings.
 */
namespace ConnectInvoice.Models
{
    public class ResultInvoiceViewModel
    {
        public string InvoiceId { get; set; }

        public string InvoiceNo { get; set; }

        public string Link { get; set; }
    }
}
