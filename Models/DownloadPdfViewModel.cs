/*
 * Carries a PDF file's name and its content, held as a string.
 */
namespace ConnectInvoice.Models
{
    public class DownloadPdfViewModel
    {
        public string FileName { get; set; }
        public string FileContent { get; set; }
    }
}
