namespace ConnectInvoice.Models.Viettel
{
    /// <summary>
    /// Thông tin trả về cùng với dữ liệu hóa đơn về (model trả về từ api lấy dữ liệu hàng hóa hoặc như cầu.)
    /// </summary>
    public class Result_Viettel<T> : LogViewModel
    {
        /// <summary>
        /// Thông tin mã lỗi trả ra khi yêu cầu truyền lên bị lỗi
        /// </summary>
        public string errorCode { set; get; }

        /// <summary>
        /// Thông tin mô tả chi tiết lỗi trả ra
        /// </summary>
        public string description { set; get; }

        /// <summary>
        /// Danh sách kết quả trả về
        /// </summary>
        public Result result { set; get; }
        /// <summary>
        /// Status and Code are nullable and appear only through GetStatusCode.
        /// </summary>
        public int? Status { set; get; }
        public string Error { set; get; }
        public int? Code { set; get; }
        public string Data { set; get; }
        /// <summary>
        /// Reports success only when Error, Data and errorCode are all null or whitespace, so a
        /// non-blank Data alone counts as failure.
        /// </summary>
        public bool CheckIsSuccess()
        {
            if (!(string.IsNullOrWhiteSpace(this.Error) && string.IsNullOrWhiteSpace(this.Data)) || !string.IsNullOrWhiteSpace(this.errorCode)) return false;
            return true;
        }

        /// <summary>
        /// Uses the same test as CheckIsSuccess. Nulls concatenate as nothing, so Error "E" with
        /// description "x" gives "Ex".
        /// </summary>
        public string GetErrorMessage()
        {
            if (!(string.IsNullOrWhiteSpace(this.Error) && string.IsNullOrWhiteSpace(this.Data)) || !string.IsNullOrWhiteSpace(this.errorCode)) return this.Error + this.Data + this.description;
            return null;
        }
        /// <summary>
        /// Tests for null only, not whitespace, so a whitespace Error still yields a code. A null
        /// Status or Code formats as nothing: Status 400, Code null and errorCode "X1" give
        /// "400X1".
        /// </summary>
        public string GetStatusCode()
        {
            if (!(this.Error == null && this.Data == null) || errorCode != null) return string.Format("{0}{1}{2}", this.Status, this.Code, this.errorCode);
            return null;
        }
    }
}
