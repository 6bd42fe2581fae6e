/*
 * Describes one invoice line, written as a Product item in the Products list of
 * HoaDonPhatHanhViewModel; only the two VAT properties are renamed, to VATRate and VATAmount.
 */
using System.Xml.Serialization;

namespace ConnectInvoice.Models
{
    public class Product
    {
        public string Code { get; set; }

        public string ProdName { get; set; }

        public string ProdUnit { get; set; }

        public double? ProdQuantity { get; set; }

        public double? ProdPrice { get; set; }

        public double? Amount { get; set; }

        public string Remark { get; set; }

        public double? Total { get; set; }

        [XmlElement(ElementName = "VATRate")]
        public double? VatRate { get; set; }

        [XmlElement(ElementName = "VATAmount")]
        public double? VatAmount { get; set; }

        public string Extra1 { get; set; }

        public string Extra2 { get; set; }
        
        public double? Discount { get; set; }
        
        public double?  DiscountAmount { get; set; }

        /// <summary>
        /// As a non-nullable int it is always written, as 0 when never set, unlike the nullable
        /// fields beside it.
        /// </summary>
        public int IsSum { get; set; }
    }
}
