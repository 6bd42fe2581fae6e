/*
 * Defines the invoice header view, a wrapper for its detail rows, and a variant whose Details is a
 * list of wrappers. In HoaDonViewModel, Details holds one DetailViewModel whose Data lists
 * HoaDonDetailViewModel rows. Which Details a caller sees depends on the static type it uses.
 */
using System;

#pragma warning disable IDE1006

namespace ConnectInvoice.Models
{
    public class HoaDonViewModel
    {
        public string Inv_invoiceAuth_id { get; set; }

        public string Hoadon68_id { get; set; }

        public string Inv_invoiceNumber { get; set; }

        public string Shdon { get; set; }
        public string Inv_originalId { get; set; }

        /// <summary>
        /// The issue date is a string, so nothing here checks its format.
        /// </summary>
        public string Inv_invoiceIssuedDate { get; set; }

        public string Inv_invoiceSeries { get; set; }

        public string So_benh_an { get; set; }

        public string Inv_currencyCode { get; set; }

        public Double? Inv_exchangeRate { get; set; }

        public string Inv_paymentMethodName { get; set; }

        public string Inv_buyerDisplayName { get; set; }

        public string Inv_buyerLegalName { get; set; }

        public string Inv_buyerTaxCode { get; set; }

        public string Inv_buyerAddressLine { get; set; }

        public string Inv_buyerEmail { get; set; }

        public string Inv_buyerBankAccount { get; set; }

        public string Inv_buyerBankName { get; set; }

        public Double? Inv_discountAmount { get; set; }

        public Double? Inv_TotalAmountWithoutVat { get; set; }
        public Double? Inv_vatAmount { get; set; }

        public Double? Inv_TotalAmount { get; set; }

        public string Amount_to_word { get; set; }

        public int? Trang_thai { get; set; }
        public int? Trang_thai_hd { get; set; }
        public DetailViewModel Details { get; set; }
    }

    public class DetailViewModel
    {
        /// <summary>
        /// Data starts null because no list is created by default.
        /// </summary>
        public System.Collections.Generic.List<HoaDonDetailViewModel> Data { get; set; }
    }

    public class HoaDonTaoViewModel : HoaDonViewModel
    {
        /// <summary>
        /// The new modifier hides the base Details rather than overriding it. Through a
        /// HoaDonViewModel reference the base single-wrapper property is read, and it stays null
        /// unless it is set separately.
        /// </summary>
        public new System.Collections.Generic.List<DetailViewModel> Details { get; set; }
    }
}
