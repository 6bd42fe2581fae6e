using System.Collections.Generic;

namespace ConnectInvoice.Models.Viet
{
    /// <summary>
    /// Response wrapper. A result of "failed" means failure; any other value, null included, counts
    /// as success.
    /// </summary>
    public class Result_Viet : LogViewModel
    {
        /// <summary>
        /// Trạng thái kết quả yêu cầu
        /// succeed: thành công
        /// failed: thất bại
        /// </summary>
        public string result { get; set; }
        public string message { get; set; }

        public Result_Data_Viet data { get; set; }

        public bool CheckIsSuccess()
        {
            // string.Format turns a null result into an empty string, so Trim cannot throw and
            // null passes as success.
            return string.Format("{0}", result).Trim().ToLower() != "failed";
        }

        /// <summary>
        /// Không thành công
        /// Mảng chứa danh sách hóa đơn không phát hành được
        /// </summary>
        public List<Result_Data_IssueInvoices_Viet> errorIssueInvoices { get; set; }


        /// <summary>
        /// thành công
        /// Mảng chứa danh sách hóa đơn phát hành thành công
        /// </summary>
        public List<Result_Data_IssueInvoices_Viet> successIssueInvoices { get; set; }

        /// <summary>
        /// Kiểm tra xem có thành công hay chưa
        /// Bị lỗi: false, thành công true.
        /// </summary>
        public bool CheckIsSuccess_PhatHanh()
        {
            // Fails when result is "failed", or when any error entry has a non-empty reason. Error
            // entries without a reason do not count.
            bool result = true;
            if (string.Format("{0}", this.result).Trim().ToLower() == "failed")
            {
                result = false;
            }
            else
            {
                if (this.errorIssueInvoices != null)
                {
                    foreach (var info in this.errorIssueInvoices)
                    {
                        if (!string.IsNullOrEmpty(info.reason))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lấy thông điệp message
        /// </summary>
        public string GetErrorMessage_PhatHanh()
        {
            // When result is "failed", only message is returned. Otherwise every error entry is
            // joined as "invoiceId: reason", one per line, even when its reason is empty. The
            // final Trim drops the leading newline.
            string result = string.Empty;
            if (string.Format("{0}", this.result).Trim().ToLower() == "failed")
            {
                result = string.Format("{0}", message);
            }
            else
            {
                if (this.errorIssueInvoices != null)
                {
                    foreach (var info in this.errorIssueInvoices)
                    {
                        result = string.Format("{0}{1}{2}: {3}", result, System.Environment.NewLine, info.invoiceId, info.reason);
                    }
                }
            }
            return result.Trim();
        }

        /// <summary>
        /// file dữ liệu sau khi ký
        /// </summary>
        public byte[] FileData { get; set; }
    }

    /// <summary>
    /// Variant of the response where message is a list of strings instead of one string.
    /// </summary>
    public class Result_Viet_Other : LogViewModel
    {
        public string result { get; set; }
        public List<string> message { get; set; }
    }

    public class Result_Data_Viet
    {
        public int? invoiceId { get; set; }
        public int? originalInvoiceId { get; set; }
        public int? invoiceTemplateId { get; set; }
        public string lookupCode { get; set; }
        public string invoiceCode { get; set; }
        public string issueStatus { get; set; }
    }

    public class Result_Data_IssueInvoices_Viet
    {
        public int? invoiceId { get; set; }
        public int? no { get; set; }
        public string serial { get; set; }
        public string reason { get; set; }
    }
}
