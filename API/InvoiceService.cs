using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.Services;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using static ConnectInvoice.Common;

namespace ConnectInvoice
{
    /// <summary>
    /// Request DTOs bind ServiceStack routes under /hoa-don. A path placeholder such as {Id} fills
    /// the matching property, and other properties are read from the query string or body.
    /// </summary>
    [Route("/hoa-don/get-info", "GET")]
    public class GetInfo : IReturn<InfoBase>
    {
    }

    /// <summary>
    /// Id comes from the path, and InvRef can only arrive through the query string.
    /// </summary>
    [Route("/hoa-don/get-view-pdf/{Id}", "GET")]
    public class GetViewPdf : IReturn<HoaDonBase>
    {
        public string Id { get; set; }
        public string InvRef { get; set; }
    }

    /// <summary>
    /// Same path shape as GetViewPdf, but the response is wrapped in
    /// ResultViewModel&lt;ResultInvoiceViewModel&gt;.
    /// </summary>
    [Route("/hoa-don/get-link-pdf/{Id}", "GET")]
    public class GetLinkPdf : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        public string Id { get; set; }
        public string InvRef { get; set; }
    }

    [Route("/hoa-don/get-by-id/{Id}", "GET")]
    public class GetHoaDon : IReturn<HoaDonBase>
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// TuNgay and DenNgay are passed on as raw strings with no parsing here, so they must already
    /// be in the form the provider expects.
    /// </summary>
    [Route("/hoa-don/get-list-hoa-don", "GET")]
    public class GetListHoaDon : IReturn<HoaDonBase>
    {
        public string TuNgay { get; set; }
        public string DenNgay { get; set; }
        public string Filter { get; set; }
    }

    /// <summary>
    /// Before this request reaches the provider, Post(CreateInvoice) passes it through
    /// Common.ToFormatModal, which rewrites line VAT rates, totals and rounding in place.
    /// </summary>
    [Route("/hoa-don/add", "POST")]
    public class CreateInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        /// <summary>
        /// Mã tham chiếu hóa đơn
        /// </summary>
        public string InvRef { get; set; }
        /// <summary>
        /// Số thứ tự cột chứa mã số thuế người mua bắt đầu từ 1 tùy theo từng mẫu hóa đơn (nếu upload từ file excel)
        /// </summary>
        public int? AdjustRatio { get; set; }
        /// <summary>
        /// Tên người mua hàng
        /// </summary>
        public string Buyer { get; set; }
        /// <summary>
        /// Mã khách hàng
        /// </summary>
        public string CusCode { get; set; }

        /// <summary>
        /// Mẫu số hóa đơn
        /// </summary>
        public string Pattern { get; set; }
        /// <summary>
        /// Ký hiệu hóa đơn 
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// Tên người mua hàng
        /// </summary>
        public string CusName { get; set; }
        /// <summary>
        /// Số điện thoại
        /// </summary>
        public string CusPhone { get; set; }

        /// <summary>
        /// Địa chỉ người mua hàng
        /// </summary>
        public string CusAddress { get; set; }

        /// <summary>
        /// Email người mua
        /// </summary>
        public string CusEmail { get; set; }

        public string CusBankNo { get; set; }

        /// <summary>
        /// Tên ngân hàng
        /// </summary>
        public string CusBankName { get; set; }

        /// <summary>
        /// Mã số thuế người mua hàng
        /// </summary>
        public string CusTaxCode { get; set; }

        /// <summary>
        /// Thuế suất
        /// </summary>
        public string VatRate { get; set; }

        /// <summary>
        /// Tổng tiền hàng chưa thuế
        /// </summary>
        public double? Total { get; set; }
        /// <summary>
        /// Tiền thuế GTGT
        /// </summary>
        public double? VatAmount { get; set; }
        /// <summary>
        /// Tổng tiền thanh toán đã bao gồm thuế GTGT, phí
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        /// Số tiền bằng chữ
        /// </summary>
        public string AmountInWords { get; set; }

        /// <summary>
        /// Hình thức thanh toán
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Ngày phát sinh hóa đơn, ví dụ 01/10/2019
        /// </summary>
        public string ArisingDate { get; set; }
        /// <summary>
        /// Loại tiền tệ, VD: VND
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// Tỷ giá trao đổi, VD: 20.000 đ
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// Ghi chú hóa đơn
        /// </summary>
        public string Note { get; set; }
        public List<ProductBase> Products { get; set; }

        /// <summary>
        /// Defaults to true, so totals are rebuilt from Products unless the caller sends false.
        /// With false, the caller's Total, VatAmount and Amount are kept and only rounded.
        /// </summary>
        public bool Validation { get; set; } = true;
        /// <summary>
        /// Số cân cược
		/// Dùng cho mẫu đặc thù
        /// </summary>
        public string SoCanCuoc { get; set; }

        /// <summary>
        /// Returns the one VAT rate shared by every product. Mixed rates or an empty list give
        /// null. Products must not be null, or GroupBy throws ArgumentNullException.
        /// </summary>
        public double? GetVatRate()
        {
            var vatRates = Products.GroupBy(x => x.VatRate).Select(x => x.Key).ToList();
            if (vatRates.Count() > 1)
                return null;
            else if (vatRates.Count() > 0)
                return vatRates[0].ToDouble();
            else
                return null;
        }
    }

    /// <summary>
    /// The edit request goes to the provider unchanged. Unlike CreateInvoice, it gets no
    /// recomputation or rounding.
    /// </summary>
    [Route("/hoa-don/update", "PUT")]
    public class EditInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        /// <summary>
        /// Tên người mua hàng
        /// </summary>
        public string Buyer { get; set; }

        /// <summary>
        /// Số hóa đơn
        /// </summary>
        public string SoHoaDon { get; set; }
        /// <summary>
        /// Mã khách hàng
        /// </summary>
        public string CusCode { get; set; }

        /// <summary>
        /// Mẫu số hóa đơn
        /// </summary>
        public string Pattern { get; set; }
        /// <summary>
        /// Ký hiệu hóa đơn 
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// Tên người mua hàng
        /// </summary>
        public string CusName { get; set; }
        /// <summary>
        /// Số điện thoại
        /// </summary>
        public string CusPhone { get; set; }

        /// <summary>
        /// Địa chỉ người mua hàng
        /// </summary>
        public string CusAddress { get; set; }

        /// <summary>
        /// Email người mua
        /// </summary>
        public string CusEmail { get; set; }

        public string CusBankNo { get; set; }

        /// <summary>
        /// Tên ngân hàng
        /// </summary>
        public string CusBankName { get; set; }

        /// <summary>
        /// Mã số thuế người mua hàng
        /// </summary>
        public string CusTaxCode { get; set; }

        /// <summary>
        /// Thuế suất
        /// </summary>
        public string VatRate { get; set; }

        /// <summary>
        /// Tổng tiền hàng chưa thuế
        /// </summary>
        public double? Total { get; set; }
        /// <summary>
        /// Tiền thuế GTGT
        /// </summary>
        public double? VatAmount { get; set; }
        /// <summary>
        /// Tổng tiền thanh toán đã bao gồm thuế GTGT, phí
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        /// Số tiền bằng chữ
        /// </summary>
        public string AmountInWords { get; set; }

        /// <summary>
        /// Hình thức thanh toán
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Ngày phát sinh hóa đơn, ví dụ 01/10/2019
        /// </summary>
        public string ArisingDate { get; set; }
        /// <summary>
        /// Loại tiền tệ, VD: VND
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// Tỷ giá trao đổi, VD: 20.000 đ
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// Ghi chú hóa đơn
        /// </summary>
        public string Note { get; set; }
        public List<ProductBase> Products { get; set; }
    }

    /// <summary>
    /// Deletion is routed as PUT, not DELETE, so clients must use that verb.
    /// </summary>
    [Route("/hoa-don/delete", "PUT")]
    public class DeleteInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        public string SoHoaDon { get; set; }
        public string Serial { get; set; }
    }

    [Route("/hoa-don/phat-hanh", "POST")]
    public class PhatHanhInvoice : IReturn<ResultViewModel<string>>
    {
        /// <summary>
        /// Mã tham chiếu
        /// </summary>
        public string InvRef { get; set; }
        /// <summary>
        /// Số hóa đơn
        /// </summary>
        public string SoHoaDon { get; set; }
        /// <summary>
        /// Id Hóa Đơn Điện Tử dùng để phát hành hóa đơn
        /// </summary>
        public string IdHoaDonDienTu { get; set; }
    }

    [Route("/test", "POST")]
    public class TestInvoice : IReturn<ResultViewModel<string>>
    {
        /// <summary>
        /// Id quản lý file
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// ServiceStack picks one handler per HTTP verb and request DTO type. Each handler forwards to
    /// the configured provider, writes a one-line outcome to the main form, and returns the
    /// provider's response unchanged.
    /// </summary>
    public class InvoiceService : Service
    {
        private IInvoiceService _apiService_Interface;
        public InvoiceService()
        {
            // ServiceStack services are created per request by default, so the provider is looked
            // up again on each call.
            _apiService_Interface = InitInvoiceService.GetApiService();
        }
        /// <summary>
        /// Takes no request DTO; it logs in to the provider and reports the result under the login
        /// label.
        /// </summary>
        public async Task<object> Get()
        {
            var response = await _apiService_Interface.LoginAsync();
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_Login));
            return response;
        }
        public async Task<object> Get(GetInfo request)
        {
            var response = await _apiService_Interface.GetInfoAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_GetInfo));
            return response;
        }
        public async Task<object> Get(GetViewPdf request)
        {
            var response = await _apiService_Interface.GetViewPdfAsync(request);
            // GetViewPdf and GetLinkPdf share the same log text, so the form's log cannot tell
            // them apart.
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_GetViewPdf));
            return response;
        }
        public async Task<object> Get(GetLinkPdf request)
        {
            var response = await _apiService_Interface.GetLinkPdfAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_GetLinkPdf));
            return response;
        }
        public async Task<object> Get(GetHoaDon request)
        {
            var response = await _apiService_Interface.GetHoaDonAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_GetHoaDon));
            return response;
        }
        public async Task<object> Get(GetListHoaDon request)
        {
            var response = await _apiService_Interface.GetListHoaDonAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_GetListHoaDon));
            return response;
        }
        public async Task<object> Post(CreateInvoice request)
        {
            // ToFormatModal mutates the request itself. After this call, the request holds the
            // recomputed, rounded totals, AmountInWords and line values.
            var response = await _apiService_Interface.CreateInvoiceAsync(Common.ToFormatModal(request));
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_CreateInvoice));
            return response;
        }
        public async Task<object> Put(EditInvoice request)
        {
            var response = await _apiService_Interface.EditInvoiceAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_EditInvoice));
            return response;
        }
        public async Task<object> Put(DeleteInvoice request)
        {
            var response = await _apiService_Interface.DeleteInvoiceAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_DeleteInvoice));
            return response;
        }
        public async Task<object> Post(PhatHanhInvoice request)
        {
            var response = await _apiService_Interface.PhatHanhInvoiceAsync(request);
            FrmMain.Frm.UpdateMessage(response.GetMessageByResult(Log_PhatHanhInvoice));
            return response;
        }
        /// <summary>
        /// This is the only handler that catches exceptions. The others let a provider exception
        /// propagate to ServiceStack's error handling.
        /// </summary>
        public async Task<object> Post(TestInvoice request)
        {
            try
            {
                // Test() is called without await, and its result is appended to the message as
                // text.
                var ketQua = _apiService_Interface.Test();
                // The codes here are "0" and "1", not the Code_* constants ("00", "-1").
                // GetMessage would label "0" as a failure. The success path writes nothing to the
                // form.
                return new ResultViewModel<string>
                {
                    Code = "0",
                    Message = "Thành công. " + ketQua
                };
            }
            catch (Exception ex)
            {
                FrmMain.Frm.UpdateMessage(ex.Message);
                return new ResultViewModel<string>
                {
                    Code = "1",
                    Message = ex.Message
                };
            }
        }
    }
}
