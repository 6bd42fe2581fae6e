/*
 * Buyer details of a Viettel invoice, one string per field, with no checks or defaults of its own.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class BuyerInfo
    {
        public string BuyerName { get; set; }
        public string BuyerLegalName { get; set; }
        public string BuyerTaxCode { get; set; }
        public string BuyerAddressLine { get; set; }
        public string BuyerPhoneNumber { get; set; }
        public string BuyerEmail { get; set; }
        public string BuyerBankName { get; set; }
        public string BuyerBankAccount { get; set; }
    }
}
