namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// Totals block of the Viettel invoice. Amounts are nullable decimals, so an omitted total
    /// stays null rather than zero. The Is...Pos flags are nullable too. ExtraName and ExtraValue
    /// carry a free-form summary field as plain strings.
    /// </summary>
    public class SummarizeInfo
    {
        /// <summary>
        /// Tổng tiền chưa có thuế
        /// </summary>
        public decimal? TotalAmountWithoutTax { get; set; }
        /// <summary>
        /// Tổng tiền thuế
        /// </summary>
        public decimal? TotalTaxAmount { get; set; }
        /// <summary>
        /// Tổng tiền đã có thuế
        /// </summary>
        public decimal? TotalAmountWithTax { get; set; }
        /// <summary>
        /// Tổng tiền có thuế nguyên tệ
        /// </summary>
        public decimal? TotalAmountWithTaxFrn { get; set; }
        /// <summary>
        /// Tổng tiền bằng chữ
        /// </summary>
        public string TotalAmountWithTaxInWords { get; set; }
        /// <summary>
        /// Tổng đối/âm tiền (Y/N)
        /// </summary>
        public bool? IsTotalAmountPos { get; set; }
        /// <summary>
        /// Tổng đối/âm tiền thuế (Y/N)
        /// </summary>
        public bool? IsTotalTaxAmountPos { get; set; }
        /// <summary>
        /// Tổng đối/âm tiền chưa thuế (Y/N)
        /// </summary>
        public bool? IsTotalAmtWithoutTaxPos { get; set; }
        /// <summary>
        /// Tổng tiền Chiết khấu thương mại -Trường thông tin tổng hợp
        /// </summary>
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// Tổng tiền Chiết khấu thanh toán -trường thông tin tổng hợp
        /// </summary>
        public decimal? SettlementDiscountAmount { get; set; }
        /// <summary>
        /// Tổng đối/âm tiền chiết khấu (Y/N)
        /// </summary>
        public bool? IsDiscountAmtPos { get; set; }
        /// <summary>
        /// Tên trường thông tin tổng hợp
        /// Khác:trường tự nhập, 
        /// </summary>
        public string ExtraName { get; set; }
        /// <summary>
        /// Giá trị trường thông tin tổng hợp
        /// </summary>
        public string ExtraValue { get; set; }
        /// <summary>
        /// Tổng Tiền sau CKTM
        /// </summary>
        public decimal? TotalAmountAfterDiscount { get; set; }
    }
}
