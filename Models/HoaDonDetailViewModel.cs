/*
 * Holds one detail row of an invoice view: item code, name and unit, quantity, unit price,
 * discount, tax code and amounts before and after VAT. Every number is nullable, so absent values
 * stay null rather than zero.
 */
using System;

namespace ConnectInvoice.Models
{
    public class HoaDonDetailViewModel
    {
        public int? Tchat { get; set; }

        public string Stt_rec0 { get; set; }

        public string Inv_itemCode { get; set; }

        public string Inv_itemName { get; set; }

        public string Inv_unitCode { get; set; }

        public Double? Inv_quantity { get; set; }

        public Double? Inv_unitPrice { get; set; }

        public Double? Inv_discountPercentage { get; set; }

        public Double? Inv_discountAmount { get; set; }

        public Double? Inv_TotalAmountWithoutVat { get; set; }

        public string Ma_thue { get; set; }

        public Double? Inv_vatAmount { get; set; }

        public Double? Inv_TotalAmount { get; set; }
    }
}
