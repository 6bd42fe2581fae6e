/*
 * Holds one invoice record with no behaviour of its own: ids, Pattern and Serial, customer contact
 * and bank fields, VAT rate, money totals, status strings and its line items in Products. Money
 * fields are nullable doubles but ExchangeRate is a nullable decimal, so mixing them needs a
 * conversion.
 */
using System;
using System.Collections.Generic;
namespace ConnectInvoice.Data
{
    public class HoaDonBase
    {
        public string Id { get; set; }
        public string SoHoaDon { get; set; }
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
        /// Total, VatAmount and Amount are set independently. Nothing here derives them from
        /// Products, and null means unset rather than zero.
        /// </summary>
        public Double? Total { get; set; }
        public Double? VatAmount { get; set; }

        public Double? Amount { get; set; }

        public string AmountInWords { get; set; }

        public string PaymentMethod { get; set; }
        /// <summary>
        /// ArisingDate is a plain string, so its date format is whatever the caller writes.
        /// </summary>
        public string ArisingDate { get; set; }

        public string Currency { get; set; }

        public decimal? ExchangeRate { get; set; }
        public string Note { get; set; }

        public string TrangThaiHoaDon { get; set; }
        public string TrangThaiGuiThue { get; set; }

        /// <summary>
        /// Products starts null because no list is created by default.
        /// </summary>
        public List<ProductBase> Products { get; set; }
    }

}
