/*
 * Holds one line item's quantity, price, tax and discount values, and can compute its amount
 * before VAT and discount.
 */
using static ConnectInvoice.Common;
using System;

namespace ConnectInvoice.Data
{
    public class ProductBase
    {
        public string Code { get; set; }
        public string ProdName { get; set; }

        public string ProdUnit { get; set; }

        public Double? ProdQuantity { get; set; }
        public Double? ProdPrice { get; set; }

        public Double? VATAmount { get; set; }
        public Double? Total { get; set; }

        /// <summary>
        /// Amount is a non-nullable double, unlike its neighbours, so it defaults to 0.
        /// </summary>
        public double Amount { get; set; }

        public int? TypeChange { get; set; }

        public Double? Discount { get; set; }

        public Double? DiscountAmount { get; set; }

        public string VatRate { get; set; }

        /// <summary>
        /// Treats a missing quantity or price as 0 and rounds the product to _CauHinh.DonGia
        /// fractional digits. For example, 3 × 1.25 = 3.75 becomes 3.8 with one digit, because
        /// rounding goes to the even neighbour. Math.Round throws if the digit count is outside 0
        /// to 15.
        /// </summary>
        public double GetAmountNoVatNoDiscount()
        {
            return Math.Round(ProdQuantity.GetValueOrDefault() * ProdPrice.GetValueOrDefault(), _CauHinh.DonGia);
        }
    }
}
