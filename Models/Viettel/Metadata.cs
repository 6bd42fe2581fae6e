/*
 * One key-tagged extra field with a label, separate date, string and number value slots, and
 * required and seller flags.
 */
using System;

namespace ConnectInvoice.Models.Viettel
{
    public class Metadata
    {
        public string KeyTag { get; set; }
        /// <summary>
        /// ValueType is free text; nothing here links it to the slot that is filled.
        /// </summary>
        public string ValueType { get; set; }
        public DateTime? DateValue { get; set; }
        public string StringValue { get; set; }
        public int? NumberValue { get; set; }
        public string KeyLabel { get; set; }
        public bool? IsRequired { get; set; }
        public bool? IsSeller { get; set; }
    }
}
