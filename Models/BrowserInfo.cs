/*
 * Carries a cookie, an API link, a user agent string and a user name and password pair.
 */
using System;

namespace ConnectInvoice.Models
{
    public class BrowserInfo
    {
        public String Cookie { get; set; }
        public String UserAgent { get; set; }
        public String LinkApi { get; set; }

        public string UserName { get; set; }
        public string Pass { get; set; }

        public BrowserInfo()
        {
        }

        /// <summary>
        /// Fills every field and fixes UserAgent to a desktop Windows browser string; the
        /// parameterless constructor leaves UserAgent null.
        /// </summary>
        public BrowserInfo(string cookie, string linkApi, string userName, string pass) : this()
        {
            Cookie = cookie;
            LinkApi = linkApi;
            UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
            UserName = userName;
            Pass = pass;
        }
    }
}
