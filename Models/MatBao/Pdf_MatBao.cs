/*
 * Holds a lookup code, an invoice code and a link for a PDF.
 */
namespace ConnectInvoice.Models.MatBao
{
    public class Pdf_MatBao
    {
        public string MaTraCuu { get; set; }
        public string maSoHDon { get; set; }
        public string Link { get; set; }
    }
}
