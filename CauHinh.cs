/*
 * Holds one invoice-service connection's settings (endpoint, credentials, token and cookie state,
 * integer amounts) and checks whether the stored token is still within its lifetime.
 */
using ConnectInvoice.Models;
using System;

namespace ConnectInvoice
{
    public class CauHinh
    {
        public string InvoiceService { get; set; }
        public string Url { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MaSoThue { get; set; }
        public string KyHieu { get; set; }
        public string Token { get; set; }
        public string Series { get; set; }

        public bool IsToken { get; set; }
        public string Cookie { get; set; }
        public TokenSign TokenSign { get; set; }
        public string RequestVerificationToken { get; set; }
        public string TemplateCode { get; set; }
        /// <summary>
        /// Token lifetime in seconds, counted from TokenDatetime and compared with local time.
        /// </summary>
        public int ExpiresIn { get; set; }
        public DateTime TokenDatetime { get; set; }

        public int SoLuong { get; set; }
        public int DonGia { get; set; }
        public int TienThue { get; set; }
        public int TongTienTruocThue { get; set; }
        public int TongTienSauThue { get; set; }
        public int TienChietKhau { get; set; }


        /// <summary>
        /// True only when ExpiresIn is positive and TokenDatetime plus ExpiresIn minus 10 seconds
        /// is after now; e.g. 3600 issued at 09:00:00 stays valid until 09:59:50, and 0 always
        /// gives false.
        /// </summary>
        public bool CheckIsValidToken()
        {
            bool rs = false;
            if (this.ExpiresIn > 0)
            {
                if (this.TokenDatetime.AddSeconds(this.ExpiresIn - 10) > DateTime.Now)
                {
                    rs = true;
                }
            }
            return rs;
        }
    }
}
