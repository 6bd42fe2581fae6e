/*
 * Plain data holders: HoaDonBase carries the buyer, series, amount and status values of one
 * invoice plus its ProductBase lines, while TrangThai and PhuongThucThanhToan are id and name
 * pairs. None has behaviour, so other code fills and reads every value. Products is never created
 * here, so it stays null until a caller assigns a list.
 */
using System.Collections.Generic;

namespace ConnectInvoice.Data
{
    public class HoaDonBase
    {
        public string Id { set; get; }
        public string SoHoaDon { set; get; }
        public string Fkey { set; get; }
        #region data
        public string Buyer { set; get; }
        public string CusCode { set; get; }
        public string Pattern { set; get; }
        public string Serial { set; get; }
        public string CusName { set; get; }
        public string CusPhone { set; get; }
        public string CusAddress { set; get; }
        public string CusEmail { set; get; }
        public string CusBankNo { set; get; }
        public string CusBankName { set; get; }
        public string CusTaxCode { set; get; }
        public string VatRate { set; get; }
        /// <summary>
        /// The totals are nullable, so null (not set) stays distinct from 0.
        /// </summary>
        public double? Total { set; get; }
        public double? VatAmount { set; get; }
        public double? Amount { set; get; }
        public string AmountInWords { set; get; }
        public string PaymentMethod { set; get; }
        /// <summary>
        /// Held as a string, so no date parsing or format check happens here.
        /// </summary>
        public string ArisingDate { set; get; }
        public string Currency { set; get; }
        /// <summary>
        /// A decimal, unlike the double amounts, so mixing it with them needs an explicit cast.
        /// </summary>
        public decimal? ExchangeRate { set; get; }
        public string Note { set; get; }
        public string TrangThaiHoaDon { set; get; }
        public string TrangThaiGuiThue { set; get; }
        #endregion

        public List<ProductBase> Products { set; get; }
    }

    public class ProductBase
    {
        public string Code { set; get; }
        public string ProdName { set; get; }
        public string ProdUnit { set; get; }
        public double? ProdQuantity { set; get; }
        public double? ProdPrice { set; get; }
        public string VATRate { set; get; }
        public double? VATAmount { set; get; }
        public double? Total { set; get; }
        /// <summary>
        /// Unlike the other amounts this is a plain double, so an unset value reads as 0 rather
        /// than null.
        /// </summary>
        public double Amount { set; get; }
        public int? TypeChange { set; get; }
        public double? Discount { set; get; }
        public double? DiscountAmount { set; get; }
    }

    public class TrangThai
    {
        public int Id { set; get; }
        public string Ten { set; get; }
    }

    public class PhuongThucThanhToan
    {
        public int Id { set; get; }
        public string Ma { set; get; }
        public string Ten { set; get; }
    }
}
