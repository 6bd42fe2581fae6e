using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.Models.MatBao;
using System.Threading.Tasks;
using ServiceStack;

namespace ConnectInvoice
{
    /// <summary>
    /// Common contract for the invoice providers; MatBaoService is one implementation. Results
    /// report success through Code.
    /// </summary>
    public interface IInvoiceService
    {
        /// <summary>
        /// Thông tin cơ bản từ đơn vị cung cấp dịch vụ, và mã số thuế
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultViewModel<InfoBase>> GetInfoAsync(GetInfo request);

        /// <summary>
        /// Đăng nhập lấy Token
        /// </summary>
        /// <returns></returns>
        Task<ResultLoginViewModel> LoginAsync();

        /// <summary>
        /// Xem file pdf
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<HttpResult> GetViewPdfAsync(GetViewPdf request);

        /// <summary>
        /// Xem link online pdf
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultViewModel<ResultInvoiceViewModel>> GetLinkPdfAsync(GetLinkPdf request);
        

        /// <summary>
        /// Danh sách hóa đơn
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultListViewModel<HoaDonBase>> GetListHoaDonAsync(GetListHoaDon request);

        /// <summary>
        /// Chi tiết hóa đơn
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultViewModel<HoaDonBase>> GetHoaDonAsync(GetHoaDon request);

        /// <summary>
        /// Tạo mới hóa đơn
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultViewModel<ResultInvoiceViewModel>> CreateInvoiceAsync(CreateInvoice request);

        /// <summary>
        /// Điều chỉnh thông tin hóa đơn
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ResultViewModel<ResultInvoiceViewModel>> EditInvoiceAsync(EditInvoice request);

        /// <summary>
        /// A provider may answer with Common.Code_UrlNotSupport instead of deleting, as
        /// MatBaoService does.
        /// </summary>
        Task<ResultViewModel<ResultInvoiceViewModel>> DeleteInvoiceAsync(DeleteInvoice request);

        /// <summary>
        /// Issues a created invoice. MatBaoService expects IdHoaDonDienTu to hold the JSON that its
        /// CreateInvoiceAsync returned as InvoiceId.
        /// </summary>
        Task<ResultViewModel<ResultInvoiceViewModel>> PhatHanhInvoiceAsync(PhatHanhInvoice request);

        /// <summary>
        /// Returns a text with the implementation name and the configured InvoiceService.
        /// </summary>
        string Test();

    }
}
