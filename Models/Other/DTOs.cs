/*
 * Pairs an invoice service name with an integer height, which defaults to zero.
 */
namespace ConnectInvoice.Models.Other
{
    public class CaiDatViewModel
    {
        public string InvoiceService { get; set; }
        public int Height { get; set; }
    }
}
