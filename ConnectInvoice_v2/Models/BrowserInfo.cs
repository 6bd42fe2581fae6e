/*
 * Holds a cookie, user agent, API link and login credentials for one session; the parameterless
 * constructor leaves every property null.
 */
namespace ConnectInvoice.Models
{
    public class BrowserInfo
    {
        public string Cookie { get; set; }
        public string UserAgent { get; set; }

        public string LinkApi { get; set; }
        public string UserName { get; set; }
        public string Pass { get; set; }

        public BrowserInfo()
        {
        }

        public BrowserInfo(string cookie, string linkApi, string userName, string pass)
      : this()
        {
            this.Cookie = cookie;
            this.LinkApi = linkApi;
            // The user agent is not a parameter: this constructor sets it to a fixed desktop
            // string.
            this.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
            this.UserName = userName;
            this.Pass = pass;
        }
    }
}
