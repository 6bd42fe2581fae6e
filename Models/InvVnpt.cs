/*
 * Wraps one invoice for XML as Invoices, then Inv, which pairs a lowercase key element with the
 * Invoice body; InvoiceVnpt is the root and holds a single Inv, not a list.
 */
using System.Xml.Serialization;

namespace ConnectInvoice.Models
{
    [XmlRoot(ElementName = "Invoices")]
    public class InvoiceVnpt
    {
        [XmlElement(ElementName = "Inv")]
        public InvVnpt Inv { get; set; }
    }

    public class InvVnpt
    {
        /// <summary>
        ///     Mã hóa đơn
        /// </summary>
        [XmlElement(ElementName = "key")]
        public string Key { get; set; }

        /// <summary>
        ///     Hóa đơn phát hành
        /// </summary>
        [XmlElement(ElementName = "Invoice")]
        public HoaDonPhatHanhViewModel Invoice { get; set; }
    }
}
