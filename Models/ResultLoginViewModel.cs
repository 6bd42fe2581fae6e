/*
 * Holds a login response: Code, Message, Ok, Error and Token, all as strings.
 */
namespace ConnectInvoice.Models
{
    public class ResultLoginViewModel
    {
        public string Code { get; set; }
        public string Message { get; set; }

        public string Ok { get; set; }
        public string Error { get; set; }
        public string Token { get; set; }
    }
}
