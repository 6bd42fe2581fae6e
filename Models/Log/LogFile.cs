using System;

namespace ConnectInvoice.Models.Log
{
    /// <summary>
    /// Chuẩn Log, Log-Controller-Action-std.txt
    /// </summary>
    public class LogFile
    {
        public Guid? Id { get; set; }
        public string InvoiceService { get; set; }
        public DateTime LogDate { get; set; }
        /// <summary>
        /// Tên API hoặc Mô tả tác vụ gọi API sau chuyển đổi
        /// </summary>
        public string Action { get; set; }
        public string TaxCode { get; set; }
        public string Input { get; set; }
        public LogFileDetail Request { get; set; }
        public LogFileDetail Response { get; set; }
        /// <summary>
        /// Diễn giải lỗi nếu có
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Defaults to false, so a log that is never marked reads as failed.
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// The constructor creates both Request and Response, so callers can set their Url, Data
        /// and QueryDate without null checks.
        /// </summary>
        public LogFile()
        {
            Request = new LogFileDetail();
            Response = new LogFileDetail();
        }
    }
    /// <summary>
    /// One side of a logged call; the same shape holds both the request and the response.
    /// </summary>
    public class LogFileDetail
    {
        public DateTime QueryDate { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Thông tin dữ liệu request hoặc response
        /// </summary>
        public string Data { get; set; }
        public string Description { get; set; }
    }
}
