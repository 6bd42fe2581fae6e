/*
 * Holds PDF and XML file content as Base64-encoded strings.
 */
namespace ConnectInvoice.Models.MatBao
{
    public class Result_Pdf
    {
        public string data_PDF_Base64 { get; set; }
        public string data_XML_Base64 { get; set; }
    }
}
