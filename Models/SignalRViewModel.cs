/*
 * Bundles browser details with a PlugCommand, which names a command and carries invoice ids and a
 * serial number.
 */
using System;

namespace ConnectInvoice.Models
{
    public class SignalRCommant
    {
        public BrowserInfo BrowserInfo { get; set; }

        public PlugCommand PlugCommand { get; set; }
    }

    public class PlugCommand
    {
        public string CommandName { get; set; }

        public string[] InvoiceIdArray { get; set; }

        public Guid? Id { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The only constructor fixes CommandName to SignInvoices, so every instance built this way
        /// asks for signing; Id stays null.
        /// </summary>
        public PlugCommand(string serialNumber, string[] invoiceIds)
        {
            CommandName = "SignInvoices";
            InvoiceIdArray = invoiceIds;
            SerialNumber = serialNumber;
        }
    }
}
