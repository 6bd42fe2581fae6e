/*
 * Lists client-side resources as numbered enum values, grouped by blank lines into actions,
 * client-prefixed actions, reports and queries, and voucher actions.
 */
namespace ZallaNix.Client
{
    /// <summary>
    /// Reperesent resource that on client-side
    /// </summary>
    public enum Resource
    {
        /// <summary>
        /// Every value is set explicitly and they run from 0 to 38 without gaps, so each name keeps
        /// a fixed number.
        /// </summary>
        Adjust = 0,
        Cancel = 1,
        Replace = 2,
        RemoveUnsigned = 3,

        Import = 4,
        ImportReserved = 5,
        ImportAndIssue = 6,
        CheckState = 7,
        GetByIkeys = 8,
        Issue = 9,
        ViewInvoice = 10,
        UpdateCustomer = 11,
        UpdateProduct = 12,
        CreateInvoiceStrip = 13,
        GetInvoiceStrip = 14,

        ClientReplace = 15,
        ClientReplaceTemp = 16,
        ClientLaunchReplacement = 17,
        ClientImport = 18,
        ClientLaunchImportation = 19,
        ClientAdjust = 20,
        ClientAdjustTemp = 21,
        ClientLaunchAdjustment = 22,
        ClientIssue = 23, 
        ClientLaunchIssuance = 24,

        /// <summary>
        /// Reporting and retrieval entries continue the numbering at 25.
        /// </summary>
        ReportUsage = 25,
        GetByDateRange = 26,
        GetPdf = 27,
        PreviewInvoice = 28,
        ReportInvoice = 29,
        ReportByProduct = 30,
        ReportByCustomer = 31,

        /// <summary>
        /// Voucher entries start at 32 and end the list at 38.
        /// </summary>
        VoucherImport = 32,
        VoucherClientImport = 33,
        VoucherImportAndIssue = 34,
        VoucherIssue = 35,
        VoucherClientLaunchImportation = 36,
        VoucherCancel = 37,
        VoucherGetPdf = 38
    }
}
