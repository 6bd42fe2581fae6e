namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// FileType is a double carrying 0 for PDF or 1 for gzip, so compare it against those whole
    /// values.
    /// </summary>
    public class InvoiceFile
    {
        /// <summary>
        /// Nội dung File hóa đơn dưới dạng pdf hoặc gzip
        /// </summary>
        public string FileContent { get; set; }
        /// <summary>
        /// Kiểu file: 0 - PDF, 1 - gzip
        /// </summary>
        public double? FileType { get; set; }
        /// <summary>
        /// Tên mở rộng file hóa đơn. pdf hoặc gzip
        /// </summary>
        public string FileExtension { get; set; }
    }

}
