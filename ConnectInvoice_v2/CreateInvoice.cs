/*
 * Defines the POST body for creating an invoice, carrying customer details, amounts, currency and
 * a product list. The reply is a ResultViewModel wrapping a ResultInvoiceViewModel.
 */
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ServiceStack;
using System.Collections.Generic;

namespace ConnectInvoice
{
    [Route("/hoa-don/add", Verbs = "POST")]
    public class CreateInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        public string Buyer { get; set; }

        public string CusCode { get; set; }

        public string Pattern { get; set; }

        public string Serial { get; set; }

        public string CusName { get; set; }

        public string CusPhone { get; set; }

        public string CusAddress { get; set; }

        public string CusEmail { get; set; }

        public string CusBankNo { get; set; }

        public string CusBankName { get; set; }

        public string CusTaxCode { get; set; }

        public string VatRate { get; set; }

        /// <summary>
        /// The amounts and the exchange rate are nullable, so a field left out of the request stays
        /// null instead of becoming zero.
        /// </summary>
        public double? Total { get; set; }

        public double? VatAmount { get; set; }

        public double? Amount { get; set; }

        public string AmountInWords { get; set; }

        public string PaymentMethod { get; set; }

        /// <summary>
        /// The arising date is kept as text, and no format is enforced on it here.
        /// </summary>
        public string ArisingDate { get; set; }

        public string Currency { get; set; }

        public decimal? ExchangeRate { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Stays null when the request omits the list.
        /// </summary>
        public List<ProductBase> Products { get; set; }
    }
}
