/*
 * Holds the settings for one invoice service connection: URL, user name, code and series fields,
 * template code and an optional description.
 */
namespace ConnectInvoice.Data
{
    public class InfoBase
    {
        public string InvoiceService { get; set; }

        public string Url { get; set; }
        public string UserName { get;set; }

        public string MaSoThue { get; set; }
        public string KyHieu { get; set; }

        public string Series { get; set; }

        public string Description { get; set; }
        public string TemplateCode { get; set; }
        public InfoBase() { }

        /// <summary>
        /// Sets only Description; every other property stays null.
        /// </summary>
        public InfoBase(string description)
        {
            Description = description;
        }
    }
}
