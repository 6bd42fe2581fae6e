/*
 * Holds an optional invoice number and its lookup code.
 */
namespace ConnectInvoice.Models.MatBao
{
    public class Result_PhatHanh
    {
        public int? shDon { get; set; }
        public string maTraCuu { get; set; }
    }
}
