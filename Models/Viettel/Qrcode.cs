using System;

namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// Every field is nullable. Nothing here checks that RemainQrcode is within TotalQrcode or that
    /// the start date comes before the end date.
    /// </summary>
    public class Qrcode
    {
        /// <summary>
        /// (number(38))- Tổng số qrcode
        /// </summary>
        public int? TotalQrcode { get; set; }
        /// <summary>
        /// (number(38)) – Số qrcode còn lại
        /// </summary>
        public int? RemainQrcode { get; set; }
        /// <summary>
        /// (date) – Ngày bắt đầu sử dụng qrCode
        /// </summary>
        public DateTime? StartDateQrcode { get; set; }
        /// <summary>
        /// (date) – Ngày hết hạn sử dụng qrCode
        /// </summary>
        public DateTime? EndDateQrcode { get; set; }
    }
}
