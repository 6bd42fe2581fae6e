namespace ConnectInvoice.Models.MatBao
{
    /// <summary>
    /// khmshDon and shDon are nullable ints, so a missing number reads as null rather than 0. nLap
    /// stays an unparsed string.
    /// </summary>
    public class Result_CreateInvoice
    {
        /// <summary>
        /// (int) – Mẫu hóa đơn được tạo ra
        /// </summary>
        public int? khmshDon { get; set; }
        /// <summary>
        /// (string) – Ký hiệu hóa đơn
        /// </summary>
        public string khhDon { get; set; }
        /// <summary>
        /// (string) – Mã tra cứu hóa đơn
        /// </summary>
        public string maTraCuu { get; set; }
        /// <summary>
        /// (string) – Phương thức chuyển
        /// </summary>
        public string mtChieu { get; set; }
        /// <summary>
        /// (int) – Số hóa đơn ---trùng với SHDon
        /// </summary>
        public int? shDon { get; set; }
        /// <summary>
        /// (string) – Mã số hóa đơn
        /// </summary>
        public string maSoHDon { get; set; }
        /// <summary>
        /// (string) – Ngày lập hóa đơn
        /// </summary>
        public string nLap { get; set; }
        /// <summary>
        /// (string) – Trả link PDF
        /// </summary>
        public string urlDownloadPDF { get; set; }
        /// <summary>
        /// (string) – Trả link XML
        /// </summary>
        public string urlDownloadXML { get; set; }
    }
}
