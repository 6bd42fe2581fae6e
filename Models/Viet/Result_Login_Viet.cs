using System.Collections.Generic;

namespace ConnectInvoice.Models.Viet
{
    /// <summary>
    /// thông tin kết quả lấy accesstocken
    /// </summary>
    public class Result_Login_Viet : LogViewModel
    {
        /// <summary>
        /// QL_BH
        /// </summary>
        public string qlbhAccessToken { get; set; }

        /// <summary>
        /// Vào ngày
        /// </summary>
        public int? accessTokenExpired { get; set; }

        /// <summary>
        /// Access token
        /// </summary>
        public string accessToken { get; set; }

        /// <summary>
        ///  Trạng thái kết quả yêu cầu
        ///  succeed thành công
        ///  failed: thất bại
        /// </summary>
        public string result { get; set; }

        /// <summary>
        /// Thông điệp
        /// </summary>
        public List<string> message { get; set; }

    }

}
