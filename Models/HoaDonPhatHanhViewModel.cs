/*
 * Holds the buyer, seller, line-item, tax-total and record-keeping fields of one issued invoice in
 * a shape XmlSerializer can read and write. The result is an Invoice element, either as a document
 * root or inside InvVnpt. Every public property becomes a child element, and a property without an
 * attribute is written under its own name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConnectInvoice.Models
{
    /// <summary>
    /// This root name applies only when the object is serialized by itself; nested under InvVnpt,
    /// the property's XmlElement name is used instead, which is also Invoice.
    /// </summary>
    [XmlRoot(ElementName = "Invoice")]
    public class HoaDonPhatHanhViewModel
    {
        /// <summary>
        /// It has no attribute, so it is written as a SoHoaDon element beside the English-named
        /// ones.
        /// </summary>
        public string SoHoaDon { get; set; }

        [XmlElement(ElementName = "CusCode")]
        public string CusCode { get; set; }

        [XmlElement(ElementName = "CusName")]
        public string CusName { get; set; }

        [XmlElement(ElementName = "CusAddress")]
        public string CusAddress { get; set; }

        [XmlElement(ElementName = "CusPhone")]
        public string CusPhone { get; set; }

        [XmlElement(ElementName = "CusTaxCode")]
        public string CusTaxCode { get; set; }

        [XmlElement(ElementName = "CusBankNo")]
        public string CusBankNo { get; set; }

        [XmlElement(ElementName = "CusBankName")]
        public string CusBankName { get; set; }

        [XmlElement(ElementName = "PaymentMethod")]
        public string PaymentMethod { get; set; }

        [XmlElement(ElementName = "KindOfService")]
        public string KindOfService { get; set; }

        /// <summary>
        /// This writes a Products wrapper with one Product child per list entry; an empty list
        /// gives an empty wrapper.
        /// </summary>
        [XmlArray(ElementName = "Products")]
        [XmlArrayItem(ElementName = "Product")]
        public List<Product> Products { get; set; }

        [XmlElement(ElementName = "Total")]
        public double? Total { get; set; }

        public double? DiscountAmount { get; set; }

        /// <summary>
        /// Unlike Product.VatRate, this is a string, so its text is written as it is rather than
        /// formatted as a number.
        /// </summary>
        [XmlElement(ElementName = "VATRate")]
        public string VatRate { get; set; }

        [XmlElement(ElementName = "VATAmount")]
        public double? VatAmount { get; set; }

        public double? Amount { get; set; }

        public string AmountInWords { get; set; }

        public string Extra { get; set; }

        public string ArisingDate { get; set; }

        public int? PaymentStatus { get; set; }

        public string Email { get; set; }

        public string ComName { get; set; }

        public string ComAddress { get; set; }

        public string ComTaxCode { get; set; }

        public string ComFax { get; set; }

        public string ResourceCode { get; set; }

        public double? GrossValue0 { get; set; }

        public double? VatAmount0 { get; set; }

        public double? GrossValue5 { get; set; }

        public double? VatAmount5 { get; set; }

        public double? GrossValue10 { get; set; }

        [XmlElement(ElementName = "VatAmount10")]
        public double? VatAmount10 { get; set; }

        public string Buyer { get; set; }

        public string Name { get; set; }

        public string ComPhone { get; set; }

        public string ComBankName { get; set; }

        public string ComBankNo { get; set; }

        public double? GrossValue { get; set; }

        public double? DiscountRate { get; set; }

        public double? CusSignStatus { get; set; }

        public string CreateBy { get; set; }

        public string CreateDate { get; set; }

        public string PublishBy { get; set; }

        public string Note { get; set; }

        public string ProcessInvNote { get; set; }

        public string Fkey { get; set; }

        /// <summary>
        /// It is renamed because the element name has an underscore that the property name does
        /// not.
        /// </summary>
        [XmlElement(ElementName = "GrossValue_NonTax")]
        public double? GrossValueNonTax { get; set; }

        public string CurrencyUnit { get; set; }

        /// <summary>
        /// These two are decimal, while the other money fields are double, so their values keep
        /// exact decimal digits when written and read.
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        public decimal? ConvertedAmount { get; set; }

        public string Extra1 { get; set; }

        public string Extra2 { get; set; }
        
        public string SmsDeliver { get; set; }
    }
}
