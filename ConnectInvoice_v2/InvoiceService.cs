/*
 * Exposes a ServiceStack HTTP API that passes invoice requests to remote SOAP web services and
 * turns their status strings into responses. Each handler points a shared proxy at CauHinh.Url
 * plus an .asmx path and calls it with credentials from CauHinh. _portalService is used for
 * reading and _publishService for importing, deleting and publishing, so CauHinh must be loaded
 * before requests arrive. Successful replies become Code "00" results. Replies of the form ERR:n
 * are mapped to a Vietnamese message, passed to Frm.UpdateMessage and returned with Code "1".
 * Creating an invoice generates the Fkey that the view, get, delete and publish calls later take
 * as their identifier.
 */
using Newtonsoft.Json;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.PublishService;
using ConnectInvoice.vnpt_portalService;
using FrmInvoice;


namespace ConnectInvoice
{
    /// <summary>
    /// ServiceStack maps PUT /hoa-don/update onto this DTO and dispatches it by type to
    /// Put(EditInvoice).
    /// </summary>
    [Route("/hoa-don/update", "PUT")]
    public class EditInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        public string Buyer { get; set; }
        public string SoHoaDon { get; set; }
        public string CusCode { get; set; }
        public string Pattern { get; set; }
        public string Serial { get; set; }
        public string CusName { get; set; }
        public string CusAddress { get; set; }
        public string CusEmail { get; set; }
        public string CusBankNo { get; set; }
        public string CusBankName { get; set; }
        public string CusTaxCode { get; set; }
        public string VatRate { get; set; }
        /// <summary>
        /// Total, VatAmount and Amount follow the same split as in the created invoice: pre-tax
        /// sum, tax sum and grand total.
        /// </summary>
        public double? Total { get; set; }
        public double? VatAmount { get; set; }
        public double? Amount { get; set; }
        public string AmountInWords { get; set; }
        public string PaymentMethod { get; set; }
        public string ArisingDate { get; set; }
        public string Currency { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string Note { get; set; }
        public List<ProductBase> Products { get; set; }
    }
    /// <summary>
    /// Put(DeleteInvoice) identifies the invoice to the remote service by Fkey alone.
    /// </summary>
    [Route("/hoa-don/delete", "PUT")]
    public class DeleteInvoice : IReturn<ResultViewModel<ResultInvoiceViewModel>>
    {
        public string SoHoaDon { get; set; }
        public string Serial { get; set; }
        public string Fkey { get; set; }

    }
    /// <summary>
    /// IdHoaDonDienTu is sent to the publish call as the Fkey, the value Post(CreateInvoice)
    /// returned as InvoiceId.
    /// </summary>
    [Route("/hoa-don/phat-hanh", "POST")]
    public class PhatHanhInvoice : IReturn<ResultViewModel<string>>
    {
        public string SoHoaDon { get; set; }
        public string IdHoaDonDienTu { get; set; }
    }
    public class InvoiceService : Service
    {
        #region Variable Local
        /// <summary>
        /// SOAP client for import, delete and publish. Its Url is reassigned before each call, so a
        /// changed CauHinh.Url takes effect on the next request.
        /// </summary>
        private readonly PublishService.PublishService _publishService = new PublishService.PublishService();
        /// <summary>
        /// SOAP client for downloading invoices. Like _publishService, its Url is set inside each
        /// handler rather than here.
        /// </summary>
        private readonly PortalService _portalService = new PortalService();
        #endregion



        #region GET
        public async Task<object> Get(GetViewPdf request)
        {
            // The endpoint is the configured base address with /PortalService.asmx appended.
            _portalService.Url = CauHinh.Url + "/PortalService.asmx";
            var result = _portalService.downloadInvPDFFkeyNoPay(request.Id, CauHinh.UserName,
                CauHinh.Password);
            // A first reply of ERR:6, which the switch below reports as invoice not found,
            // triggers one retry through downloadNewInvPDFFkey. The retry's reply replaces result,
            // so the error check only ever sees the second reply.
            if (result == "ERR:6")
            {
                result = _portalService.downloadNewInvPDFFkey(request.Id, CauHinh.UserName,
                    CauHinh.Password);
            }
            // Any reply starting with ERR is treated as an error code. Known codes get a specific
            // message and unknown codes get a generic one.
            if (result.StartsWith("ERR"))
            {
                string err;
                switch (result)
                {
                    case "ERR:1":
                        err = "Tài khoản đăng nhập sai hoặc không có quyền ServiceRole.";
                        break;
                    case "ERR:2":
                        err = "Fkey truyền vào rỗng.";
                        break;
                    case "ERR:4":
                        err = "Không tìm thấy dải thông báo phát hành.";
                        break;
                    case "ERR:6":
                        err = "Không tìm thấy hóa đơn.";
                        break;
                    case "ERR:7":
                        err = "User name không phù hợp, không tìm thấy thông tin công ty tương ứng cho user.";
                        break;
                    case "ERR:12":
                        err = "Hoá đơn có mã chưa được thuế chấp nhận.";
                        break;
                    case "ERR:13":
                        err = "Hoá đơn không mã chưa được thuế chấp nhận.";
                        break;
                    default:
                        err = "Có lỗi xảy ra.";
                        break;
                }

                // The message goes to Frm.UpdateMessage before the Code "1" result is returned to
                // the HTTP caller.
                Frm.UpdateMessage(err);
                return new ResultViewModel<string> { Code = "1", Message = err };
            }

            // A non-error reply is the PDF encoded as Base64. It is decoded to bytes and returned
            // as the raw response body with a PDF content type, not wrapped in a ResultViewModel.
            var file = Convert.FromBase64String(result);
            return new HttpResult(file)
            {
                ContentType = "application/pdf"
            };
        }

        public async Task<object> Get(GetListHoaDon request)
        {
            try
            {
                return "";
            }
            catch (Exception e)
            {
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<HoaDonBase> { Code = "1", Message = e.Message };
            }
        }

        public async Task<object> Get(GetHoaDon request)
        {
            try
            {
                // Same endpoint as the PDF view, but this handler downloads the invoice XML
                // instead of the PDF.
                _portalService.Url = CauHinh.Url + "/PortalService.asmx";

                var result = _portalService.downloadInvFkeyNoPay(request.Id, CauHinh.UserName,
                    CauHinh.Password);
                // Same single fallback as the PDF view: ERR:6 from the first download is retried
                // once with downloadInvFkey.
                if (result == "ERR:6")
                {
                    result = _portalService.downloadInvFkey(request.Id, CauHinh.UserName,
                        CauHinh.Password);
                }
                // Only a reply without the ERR: prefix is parsed as invoice XML.
                if (!result.StartsWith("ERR:"))
                {
                    // The reply is read with the same model type that Post(CreateInvoice)
                    // serializes, so the element names on both sides come from that one class.
                    var serializer = new XmlSerializer(typeof(HoaDonTinhTienVnptViewModel));
                    var xml =
                        XmlReader.Create(
                            new StringReader(result));
                    // XmlSerializer throws InvalidOperationException on XML that does not fit the
                    // model. The outer catch returns that as Code "1" with the exception text.
                    var model =
                        (HoaDonTinhTienVnptViewModel)serializer.Deserialize(xml);
                    // Flattens buyer, payment, product and total fields out of the nested model,
                    // and a missing node on these paths throws into the catch. SoHoaDon is
                    // left-padded to eight characters: "123" gives "00000000123", and Substring(3)
                    // leaves "00000123"; a longer number keeps only its last eight characters.
                    // Each product's Amount is price × quantity minus discount, with no discount
                    // counted as 0: 100 × 3 − 20 = 280.
                    var hoaDon = new HoaDonBase
                    {
                        Fkey = request.Id,
                        CusName = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.Ten,
                        CusAddress = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.DiaChi,
                        CusPhone = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.SoDienThoai,
                        CusCode = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.MaKhachHang,
                        Buyer = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.NguoiNhanHang,
                        CusTaxCode = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.MaSoThue,
                        CusEmail = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.NguoiMua.Email,
                        PaymentMethod = model.HoaDon.DuLieuHoaDon.ThongTinChung.HinhThucThanhToan,
                        SoHoaDon =
                        ("00000000" + model.HoaDon.DuLieuHoaDon.ThongTinChung.SoHoaDon).Substring(model
                         .HoaDon.DuLieuHoaDon.ThongTinChung.SoHoaDon
                         .Length),
                        Products = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.HangHoaDichVus.Select(item =>
                          new ProductBase
                          {
                              ProdName = item.TenHangHoa,
                              ProdUnit = item.DonViTinh,
                              ProdPrice = item.DonGia,
                              ProdQuantity = item.SoLuong,
                              TypeChange = item.TinhChat,
                              VATRate = item.ThueXuat?.ToString(),
                              VATAmount = item.TienThue,
                              Total = item.TienSauThue
                              ,
                              Amount = item.DonGia * item.SoLuong - double.Parse(!item.ChietKhau.HasValue
                                  ? "0"
                                  : item.ChietKhau.ToString())
                          }).ToList(),
                        Total = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.ThanhToan.TongTienChuaThue,
                        VatAmount = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.ThanhToan.TongTienThue,
                        VatRate = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.HangHoaDichVus.FirstOrDefault()?.ThueXuat?.ToString(),
                        AmountInWords = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.ThanhToan.TongTienChu,
                        Amount = model.HoaDon.DuLieuHoaDon.NoiDungHoaDon.ThanhToan.TongTien
                    };
                    // The invoice-level VatRate set above comes from the first product only, or
                    // null when there are none. Code "00" marks success here as in the other
                    // handlers.
                    var rs = new ResultViewModel<HoaDonBase>
                    {
                        Data = hoaDon,
                        Code = "00"
                    };
                    // Success returns a string already serialized by Newtonsoft. The error paths
                    // instead return ResultViewModel objects for ServiceStack to serialize.
                    return JsonConvert.SerializeObject(rs);
                }
                else
                {
                    string err;
                    // Same portal error table as the PDF view. Unknown codes fall to the generic
                    // message.
                    switch (result)
                    {
                        case "ERR:1":
                            err = "Tài khoản đăng nhập sai hoặc không có quyền ServiceRole.";
                            break;
                        case "ERR:2":
                            err = "Fkey truyền vào rỗng.";
                            break;
                        case "ERR:4":
                            err = "Không tìm thấy dải thông báo phát hành.";
                            break;
                        case "ERR:6":
                            err = "Không tìm thấy hóa đơn.";
                            break;
                        case "ERR:7":
                            err = "User name không phù hợp, không tìm thấy thông tin công ty tương ứng cho user.";
                            break;
                        case "ERR:12":
                            err = "Hoá đơn có mã chưa được thuế chấp nhận.";
                            break;
                        case "ERR:13":
                            err = "Hoá đơn không mã chưa được thuế chấp nhận.";
                            break;
                        default:
                            err = "Có lỗi xảy ra.";
                            break;
                    }

                    Frm.UpdateMessage(err);
                    return new ResultViewModel<string> { Code = "1", Message = err };
                }
            }
            catch (Exception e)
            {
                // Any exception, including a null reply or a failed SOAP call, is reported with
                // its own message as Code "1".
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<HoaDonBase> { Code = "1", Message = e.Message };
            }
        }

        #endregion
        #region POST
        public async Task<object> Post(CreateInvoice request)
        {
            try
            {
                // A fresh GUID becomes the XML Key and, on success, the returned InvoiceId. The
                // model fixes the currency to VND, uses CusName as recipient when Buyer is null,
                // and copies the request totals as given without recomputing them.
                var fKey = Guid.NewGuid().ToString();
                // For each product, a null quantity, price, discount or VAT amount counts as 0.
                // ThanhTien is quantity × price − discount, and TienSauThue adds the VAT amount: 2
                // × 50 − 10 = 90, then 90 + 9 = 99. ThueXuat uses the item's VATRate when set;
                // otherwise it uses the request's VatRate with negatives raised to 0, so "-1"
                // gives 0 and "10" gives 10. A null or non-numeric rate, or a null Products list,
                // throws into the catch. TinhChat defaults to 1.
                var model = new HoaDonTinhTienVnptViewModel
                {
                    HoaDon = new HoaDonVnpt
                    {
                        Key = fKey,
                        DuLieuHoaDon = new DuLieuHoaDonVnpt
                        {
                            ThongTinChung = new ThongTinChungVnpt
                            {
                                DonViTienTe = "VND",
                                HinhThucThanhToan = request.PaymentMethod
                            },
                            NoiDungHoaDon = new NoiDungHoaDonVnpt
                            {
                                NguoiMua = new NguoiMuaVnpt
                                {
                                    Ten = request.CusName,
                                    MaSoThue = request.CusTaxCode,
                                    DiaChi = request.CusAddress,
                                    SoDienThoai = request.CusPhone,
                                    Email = request.CusEmail,
                                    NguoiNhanHang = request.Buyer == null ? request.CusName : request.Buyer,
                                    MaKhachHang = request.CusCode,
                                    NganHang = request.CusBankName,
                                    SoTaiKhoanNganHang = request.CusBankNo
                                },
                                ThanhToan = new ThanhToanVnpt
                                {
                                    TongTien = request.Amount,
                                    TongTienChuaThue = request.Total,
                                    TongTienThue = request.VatAmount,
                                    TongTienChu = request.AmountInWords
                                },
                                HangHoaDichVus = request.Products.Select(item => new HangHoaDichVuVnpt
                                {
                                    TenHangHoa = item.ProdName,
                                    DonViTinh = item.ProdUnit,
                                    SoLuong = item.ProdQuantity ?? 0,
                                    DonGia = item.ProdPrice ?? 0,
                                    ChietKhau = item.DiscountAmount,
                                    TyLeChietKhau = item.Discount,
                                    ThanhTien = (item.ProdQuantity ?? 0) * (item.ProdPrice ?? 0) -
                                                (item.DiscountAmount ?? 0),
                                    ThueXuat = item.VATRate == null ? double.Parse(request.VatRate) < 0 ? 0 : double.Parse(request.VatRate) : double.Parse(item.VATRate),
                                    TienThue = item.VATAmount ?? 0,
                                    TienSauThue =
                                        ((item.ProdQuantity ?? 0) * (item.ProdPrice ?? 0) -
                                         (item.DiscountAmount ?? 0)) + (item.VATAmount ?? 0),
                                    TinhChat = item.TypeChange ?? 1
                                }).ToList()
                            }
                        }
                    }
                };


                using (var writer = new StringWriter())
                {
                    var serializer = new XmlSerializer(model.GetType());
                    // XmlSerializer writes a null nullable value as a self-closing element
                    // carrying xsi:nil="true".
                    serializer.Serialize(writer, model);
                    _publishService.Url = CauHinh.Url + "/publishservice.asmx";
                    // The regex deletes each such nil element together with the whitespace before
                    // it, so an indented line like <Tag xsi:nil="true" /> vanishes. The import
                    // then receives absent elements instead of nil markers.
                    var xml =
                         System.Text.RegularExpressions.Regex.Replace(
                             writer.ToString(), "\\s+<\\w+ xsi:nil=\"true\" \\/>",
                             string.Empty);

                    // The account pair, the user pair, and the pattern and series all come from
                    // CauHinh. The reply is a status string.
                    var result = _publishService.ImportInvByPattern(CauHinh.Account, CauHinh.AcPass, xml,
                        CauHinh.UserName,
                        CauHinh.Password, CauHinh.Pattern, CauHinh.Series, 0);
                    // Only a reply starting with OK: counts as success. Import codes differ from
                    // portal codes: here ERR:6 means no invoice numbers are left to issue, not
                    // that an invoice was not found.
                    if (result.StartsWith("OK:"))
                    {
                        return new ResultViewModel<ResultInvoiceViewModel>
                        {
                            Code = "00",
                            Data = new ResultInvoiceViewModel { InvoiceId = fKey }
                        };
                    }
                    else
                    {
                        string err;
                        switch (result)
                        {
                            case "ERR:1":
                                err = "Tài khoản đăng nhập sai.";
                                break;
                            case "ERR:3":
                                err = "Định dạng xml của hóa đơn sai cấu trúc.";
                                break;
                            case "ERR:5":
                                err = "Không phát hành được hóa đơn.";
                                break;
                            case "ERR:20":
                                err = "Pattern và serial không hợp lệ.";
                                break;
                            case "ERR:6":
                                err = "Không còn dư số hóa đơn để phát hành.";
                                break;
                            case "ERR:10":
                                err = "Vượt quá số lượng hóa đơn tạo cho phép (không được vượt quá 5000HĐ).";
                                break;
                            default:
                                err = "Lỗi hệ thống.";
                                break;
                        }

                        Frm.UpdateMessage(err);
                        return new ResultViewModel<string> { Code = "1", Message = err };
                    }
                }

            }
            catch (Exception e)
            {
                // Parse failures, serialization errors and proxy exceptions all end here as Code
                // "1" carrying the exception message.
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<string> { Code = "1", Message = e.Message };
            }
        }
        #endregion
        #region PUT
        public async Task<object> Put(EditInvoice request)
        {
            try
            {
                return "";
            }
            catch (Exception e)
            {
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<string> { Code = "1", Message = e.Message };
            }
        }

        public async Task<object> Put(DeleteInvoice request)
        {
            try
            {
                // Points the publish proxy at PublishService.asmx under the configured base
                // address.
                _publishService.Url = CauHinh.Url + "/PublishService.asmx";
                var result = _publishService.deleteInvoiceByFkey(request.Fkey, CauHinh.UserName,
                    CauHinh.Password,
                    CauHinh.Account, CauHinh.AcPass);
                // An OK: prefix means the delete succeeded, and the same Fkey is echoed back as
                // InvoiceId.
                if (result.StartsWith("OK:"))
                {
                    return new ResultViewModel<ResultInvoiceViewModel>
                    {
                        Code = "00",
                        Data = new ResultInvoiceViewModel { InvoiceId = request.Fkey }
                    };
                }

                string err;
                // The delete call has its own code table. Here ERR:5 maps to an unspecified error,
                // while any unlisted code maps to a system error.
                switch (result)
                {
                    case "ERR:1":
                        err = "Tài khoản đăng nhập sai, hoặc không có quyền.";
                        break;
                    case "ERR:7":
                        err = "Không tìm thấy công ty.";
                        break;
                    case "ERR:10":
                        err = "Số hóa đơn truyền vào vượt quá số lượng cho phép.";
                        break;
                    case "ERR:20":
                        err = "Pattern và Serial không hợp lệ.";
                        break;
                    case "ERR:5":
                        err = "Lỗi không xác định.";
                        break;
                    default:
                        err = "Lỗi hệ thống.";
                        break;
                }
                Frm.UpdateMessage(err);
                return new ResultViewModel<string> { Code = "1", Message = err };
            }
            catch (Exception e)
            {
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<string> { Code = "1", Message = e.Message };
            }
        }

        public async Task<object> Post(PhatHanhInvoice request)
        {
            try
            {
                // Publishing reuses the import pattern and series from CauHinh. The Fkey from the
                // request must match an invoice imported under them, as the ERR:20 message states.
                _publishService.Url = CauHinh.Url + "/PublishService.asmx";
                var result = _publishService.PublishInvFkey(CauHinh.Account, CauHinh.AcPass,
                    request.IdHoaDonDienTu, CauHinh.UserName,
                    CauHinh.Password, CauHinh.Pattern, CauHinh.Series);
                // Success is tested with Contains rather than a prefix, so OK: anywhere in the
                // reply counts. The published Fkey is echoed as InvoiceId.
                if (result.Contains("OK:"))
                {
                    return new ResultViewModel<ResultInvoiceViewModel>
                    {
                        Code = "00",
                        Data = new ResultInvoiceViewModel { InvoiceId = request.IdHoaDonDienTu }
                    };
                }
                string err;
                // Publish-specific codes include ERR:15 for already-published Fkeys and ERR:29 for
                // an expired certificate. Unlisted codes map to a system error.
                switch (result)
                {
                    case "ERR:1":
                        err = "Tài khoản đăng nhập sai hoặc không có quyền phát hành hóa đơn.";
                        break;
                    case "ERR:6":
                        err = "Danh sách Fkey không tồn tại.";
                        break;
                    case "ERR:15":
                        err = "Danh sách Fkey đã phát hành.";
                        break;
                    case "ERR:20":
                        err = "Pattern và Serial không phù hợp, hoặc không tồn tại hóa đơn đã đăng kí có sử dụng Pattern và Serial truyền vào.";
                        break;
                    case "ERR:5":
                        err = "Không phát hành được hóa đơn.";
                        break;
                    case "ERR:29":
                        err = "Lỗi chứng thư hết hạn.";
                        break;
                    case "ERR:30":
                        err = "Danh sách hóa đơn tồn tại ngày hóa đơn nhỏ hơn ngày hóa đơn đã phát hành.";
                        break;
                    default:
                        err = "Lỗi hệ thống.";
                        break;
                }
                Frm.UpdateMessage(err);
                return new ResultViewModel<string> { Code = "1", Message = err };
            }
            catch (Exception e)
            {
                Frm.UpdateMessage(e.Message);
                return new ResultViewModel<string> { Code = "1", Message = e.Message };
            }
        }
        #endregion
    }
}
