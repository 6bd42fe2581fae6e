namespace ConnectInvoice.Models.Win
{
    /// <summary>
    /// itemTotal, itemError, govTranfer and govTranferErr are int?, so they read null rather than 0
    /// when absent.
    /// </summary>
    public class ResultWin_Data_CreateInvoice
    {
        public string oid { get; set; }
        public string invCode { get; set; }
        public string invRef { get; set; }
        public string invSign { get; set; }
        public string invDate { get; set; }
        public string invName { get; set; }
        public int? itemTotal { get; set; }
        public int? itemError { get; set; }
        public string privateCode { get; set; }
        public int? govTranfer { get; set; }
        public int? govTranferErr { get; set; }
        public string govTranID { get; set; }
        public string govTranText { get; set; }
        public string govCode { get; set; }
        public string autoSign { get; set; }
        public string link { get; set; }
    }

    /// <summary>
    /// signed and deleted are int?, not bool, so test them for a specific value.
    /// </summary>
    public class ResultWin_Data_Check_Signed
    {
        public string invRef { get; set; }
        public string invName { get; set; }
        public string invSerial { get; set; }
        public int? signed { get; set; }
        public int? deleted { get; set; }
        public string invcCode { get; set; }
        public string invcDate { get; set; }
        public string govCode { get; set; }
        public string govTranID { get; set; }

        /// <summary>
        /// Tra cứu hóa đơn
        /// </summary>
        public string privateCode { get; set; }
    }

    /// <summary>
    /// lấy về link tra cứu của hóa đơn.
    /// </summary>
    public class ResultWin_Data_GetLink
    {
        public string link { get; set; }
    }

    /// <summary>
    /// Kết quả trả về của nhà cung cấp
    /// </summary>
    public class Result_Win : LogViewModel
    {
        /// <summary>
        /// data is typed object, and nothing in this class maps it onto the typed data fields
        /// below.
        /// </summary>
        public string action { get; set; }
        public string returnDate { get; set; }
        /// <summary>
        /// isSuccess is a plain bool, so an absent value reads as false, while ErrorCode stays
        /// null.
        /// </summary>
        public bool isSuccess { get; set; }
        public object data { get; set; }
        public string errorMessage { get; set; }

        public int? ErrorCode { get; set; }
        public string invRef { get; set; }

        /// <summary>
        /// dữ liệu khi tạo
        /// </summary>
        public ResultWin_Data_CreateInvoice dataCreateInvoice { get; set; }

        /// <summary>
        /// dữ liệu kiểm tra đã ký hay chưa, tra cứu hóa đơn
        /// </summary>
        public ResultWin_Data_Check_Signed data_Check_Signed { get; set; }

        /// <summary>
        /// Dữ liệu lấy về link tra cứu
        /// </summary>
        public ResultWin_Data_GetLink data_GetLink { get; set; }

    }

    /// <summary>
    /// Kỳ hóa đơn
    /// </summary>
    public class Sign
    {

    }
}
