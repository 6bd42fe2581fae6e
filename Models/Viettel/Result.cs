namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// Kết quả tạo hóa đơn
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Invoice number returned after creation, kept as a string.
        /// </summary>
        public string invoiceNo { get; set; }
    }
}
