/*
 * Carries the seller's legal name, tax code, contact, bank and location details, plus the
 * point-of-sale fields. Every member is a string, so phone and account numbers keep their leading
 * zeros and formatting.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class SellerInfo
    {
        public string SellerLegalName { get; set; }
        public string SellerTaxCode { get; set; }
        public string SellerAddressLine { get; set; }
        public string SellerPhoneNumber { get; set; }
        public string SellerFaxNumber { get; set; }
        public string SellerEmail { get; set; }
        public string SellerBankName { get; set; }
        public string SellerBankAccount { get; set; }
        public string SellerDistrictName { get; set; }
        public string SellerCityName { get; set; }
        public string SellerCountryCode { get; set; }
        public string SellerWebsite { get; set; }
        /// <summary>
        /// The merchant fields describe the point of sale and are kept apart from the seller's own
        /// address fields.
        /// </summary>
        public string MerchantCode { get; set; }  // Mã điểm bán
        public string MerchantName { get; set; }  // Tên điểm bán
        public string MerchantCity { get; set; }  // tỉnh/tp của điểm bán
    }
}
