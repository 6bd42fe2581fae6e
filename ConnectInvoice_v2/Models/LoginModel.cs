/*
 * Login request and response shapes; every response field, Ok included, is a string, unlike the
 * bool Ok of ResultViewModel.
 */
namespace ConnectInvoice.Models
{
    public class LoginViewModel
    {
        public string UserName { set; get; }
        public string Password { set; get; }
        public string Ma_dvcs { set; get; }
    }

    public class ResultLoginViewModel
    {
        public string Code { set; get; }
        public string Message { set; get; }
        public string Ok { set; get; }
        public string Error { set; get; }
        public string Token { set; get; }
    }
}
