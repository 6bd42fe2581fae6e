/*
 * Describes one invoice line: code, name, unit, price, quantity, tax, discount and batch details.
 * Almost every member is nullable, so a value that is never set stays null rather than becoming
 * zero.
 */
using ServiceStack;

namespace ConnectInvoice.Models.Viettel
{
    public class ItemInfo
    {
        public int? LineNumber { get; set; }
        public int? Selection { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? ItemTotalAmountWithoutTax { get; set; }
        public decimal? TaxPercentage { get; set; }
        public decimal? TaxAmount { get; set; }
        public bool? IsIncreaseItem { get; set; }
        public string ItemNote { get; set; }
        public string BatchNo { get; set; }
        public string ExpDate { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Discount2 { get; set; }
        public decimal? ItemDiscount { get; set; }   // Phần trăm chiết khấu
        public decimal? ItemTotalAmountAfterDiscount { get; set; } // Số tiền chiết khấu
        /// <summary>
        /// Unlike the other amounts, this total is typed as a string, so it holds whatever text is
        /// assigned and no numeric check applies to it.
        /// </summary>
        public string ItemTotalAmountWithTax { get; set; } // Thành Tiền
        public int? AdjustRatio { get; set; }
        public decimal? UnitPriceWithTax { get; set; }

    }
}
