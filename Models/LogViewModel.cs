/*
 * Base for result types, carrying a log text, a request URL and a request body.
 */
namespace ConnectInvoice.Models
{
    public class LogViewModel
    {
        public string LogContent { get; set; }

        public string LogUrl { get; set; }

        public string LogBody { get; set; }
    }
}
