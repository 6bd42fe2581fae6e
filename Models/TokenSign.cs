/*
 * Holds signing-token settings: vendor, validity dates, serial number, a Sha256 flag, timing and
 * type values, certificate path and password, auth code and tax code. Every value type is
 * nullable, so null marks an option that was not set.
 */
using System;

namespace ConnectInvoice.Models
{
    public class TokenSign
    {
        public string Vender { get; set; }
        public int? Form { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string SerialNumber { get; set; }
        public bool? Sha256 { get; set; }
        public int? TimeApprove { get; set; }
        public int? TimeSing { get; set; }
        public int? TokenType { get; set; }
        public string PasswordCer { get; set; }
        public string PathCer { get; set; }
        public bool? DefaultSign { get; set; }
        public string AuthCode { get; set; }
        public string TaxCode { get; set; }
    }
}
