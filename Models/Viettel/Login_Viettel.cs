namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// Kết quả đăng nhập
    /// </summary>
    public class Login_Viettel : LogViewModel
    {
        public string access_token { get; set; }
        /// <summary>
        /// expires_in is nullable and stays null when the response lacks it.
        /// </summary>
        public int? expires_in { get; set; }
        public string title { get; set; }
    }
}
