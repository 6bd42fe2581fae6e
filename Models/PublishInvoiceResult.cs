/*
 * Describes a publish result: pattern, serial, certificate serial and the invoice IDs, whose list
 * starts null until set.
 */
using System.Collections.Generic;

namespace ConnectInvoice.Models
{
    public class PublishInvoiceResult
    {
        public string Pattern { get; set; }

        public string Serial { get; set; }

        public List<string> InvoiceIds { get; set; }

        public string SerialCert { get; set; }
    }
}
