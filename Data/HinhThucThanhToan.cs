/*
 * Holds one enumerated entry with an id, an optional sequence number and a description.
 */
using System.Web;

namespace ConnectInvoice.Data
{
    public class HinhThucThanhToan
    {
        public string enumId { get; set; }
        public int? sequenceNum { get; set; }
        public string description { get; set; }
    }
}
