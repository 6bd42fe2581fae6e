/*
 * Implements the invoice-service interface against a remote JSON REST API. It logs in for a bearer
 * token, creates an invoice, signs it and downloads its PDF; the other operations reply with a
 * not-supported code and make no request. The token, its lifetime, the base URL and the
 * credentials live in the shared Common._CauHinh configuration. LoginAsync writes them, and the
 * create, sign and PDF paths read them after logging in whenever CheckIsValidToken returns false.
 * Each of those public operations hands the HTTP call to a private *_Server helper, which returns
 * a Result_MatBao envelope carrying the raw reply, URL and request body; the operation maps that
 * envelope to its own result and writes a LogFile entry through Common.WriteLog. The identifier
 * returned by CreateInvoiceAsync is a small JSON object, and the sign and PDF operations parse it
 * back to find the invoice.
 */
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.Models.Log;
using ConnectInvoice.Models.MatBao;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace ConnectInvoice.Services
{
    /// <summary>
    /// Has no fields of its own; every call reads or writes the shared Common._CauHinh, so all
    /// calls through any instance share one token and one expiry.
    /// </summary>
    public class MatBaoService : IInvoiceService
    {
        /// <summary>
        /// Diagnostic string made of a fixed label and the configured InvoiceService value; no
        /// network call is made.
        /// </summary>
        public string Test()
        {
            return "MatBao: " + Common._CauHinh.InvoiceService;
        }

        /// <summary>
        /// Returns the locally built Common.InitInfoBase data with a success code without
        /// contacting the remote API; the catch only turns an exception thrown by InitInfoBase into
        /// Code_Exception.
        /// </summary>
        public async Task<ResultViewModel<InfoBase>> GetInfoAsync(GetInfo request)
        {
            try
            {
                return new ResultViewModel<InfoBase>()
                {
                    Code = Common.Code_Success,
                    Data = Common.InitInfoBase()
                };
            }
            catch (Exception ex)
            {
                return new ResultViewModel<InfoBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
        }

        /// <summary>
        /// Posts tax code, user name and password to the login endpoint. On success it stores the
        /// access token and its lifetime in seconds in Common._CauHinh for the other operations to
        /// use. A log entry is written whatever the outcome.
        /// </summary>
        public async Task<ResultLoginViewModel> LoginAsync()
        {
            object objBody = new
            {
                MaSoThue = Common._CauHinh.MaSoThue,
                Username = Common._CauHinh.UserName,
                Password = Common._CauHinh.Password
            };
            string strBody = JsonConvert.SerializeObject(objBody);
            // A second copy of the body with the password replaced by asterisks; only this masked
            // copy goes into the log entry's Input and Request data, while strBody is what is
            // actually sent.
            string strLogBody = JsonConvert.SerializeObject(new
            {
                MaSoThue = Common._CauHinh.MaSoThue,
                Username = Common._CauHinh.UserName,
                Password = "******"
            });

            ResultLoginViewModel obj = null;
            Result_MatBao<Result_Login> objLogin = null;
            try
            {
                // Stamped before the request goes out, so the lifetime computed below is measured
                // from this moment rather than from when the reply arrives.
                Common._CauHinh.TokenDatetime = DateTime.Now;

                // A null Url is replaced by an empty string so the options always get a non-null
                // base address; the endpoint path is added per request.
                var options = new RestClientOptions(Common._CauHinh.Url ?? "")
                {
                    MaxTimeout = -1
                };
                var client = new RestClient(options);

                string url = "/api/auth/login";
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Content-Type", "application/json");

                request.AddStringBody(strBody, DataFormat.Json);

                RestResponse response = await client.ExecuteAsync(request);
                // Writes the raw reply to the console before it is parsed.
                Console.WriteLine(response.Content);

                // A body that is not valid JSON throws into the catch below; a null result leads
                // to the else branch with code "1".
                objLogin = JsonConvert.DeserializeObject<Result_MatBao<Result_Login>>(response.Content);
                if (objLogin?.Success ?? false)
                {
                    // When this yields null, the fixed lifetime on the ExpiresIn line is used
                    // instead of the computed one.
                    DateTime? expiredDate = Common.ToDatetime(objLogin.Data.expiredDate, "yyyy-MM-ddTHH:mm:ss");
                    // Seconds from TokenDatetime to the server's expiry, capped at 86400 (one
                    // day). Example: an expiry 23 hours after the stamp gives 82800 and is kept;
                    // an expiry 48 hours after gives 172800, which is cut to 86400. An expiry
                    // earlier than the stamp gives a negative value.
                    double timeout = ((expiredDate ?? DateTime.Now) - Common._CauHinh.TokenDatetime).TotalSeconds;
                    timeout = (timeout > 86400) ? 86400 : timeout;

                    Common._CauHinh.Token = objLogin.Data.accessToken;
                    // With no parsable expiry the lifetime is 60*24*60 = 86400 seconds, equal to
                    // the cap; otherwise Convert.ToInt32 rounds the computed seconds to a whole
                    // number.
                    Common._CauHinh.ExpiresIn = (expiredDate == null) ? (60 * 24 * 60) : Convert.ToInt32(timeout);
                    // The raw reply, endpoint and masked body are kept on objLogin only so the log
                    // entry below can record them; on a failed login they stay null.
                    objLogin.LogContent = response.Content;
                    objLogin.LogUrl = url;
                    objLogin.LogBody = strLogBody;

                    obj = new ResultLoginViewModel()
                    {
                        Code = Common.Code_Success,
                        Message = objLogin.Message
                    };
                }
                else
                {
                    obj = new ResultLoginViewModel()
                    {
                        Code = objLogin?.ErrorCode.ToString() ?? "1",
                        Message = objLogin?.Message
                    };
                }
            }
            catch (Exception ex)
            {
                // Sets the lifetime to -1 when the attempt throws; the previous Token value is
                // left as it was.
                Common._CauHinh.ExpiresIn = -1;
                obj = new ResultLoginViewModel()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            // Built after the try/catch so it runs on success, rejection and exception alike.
            // IsSuccess comes from the result code, and Description carries the message only for
            // exceptions, not for rejections by the server.
            LogFile log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = (obj?.Code ?? string.Empty) == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_Login,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = strLogBody,
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = objLogin?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = objLogin?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = objLogin?.LogContent
                },
                Description = (obj?.Code == Common.Code_Exception) ? obj?.Message : string.Empty
            };
            Common.WriteLog(log);

            return obj;
        }

        /// <summary>
        /// Returns the invoice PDF as a binary HttpResult with the PDF content type, or an HTTP 400
        /// reply holding a code and message. The invoice is identified by request.Id, the JSON that
        /// CreateInvoiceAsync hands back as InvoiceId.
        /// </summary>
        public async Task<HttpResult> GetViewPdfAsync(GetViewPdf request)
        {
            Result_MatBao<Result_Pdf> objInput = null;
            string msg = string.Empty;
            HttpResult result;

            try
            {
                // The login result is not inspected; the download below is sent with whatever
                // Token Common._CauHinh holds afterwards.
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }
                Pdf_MatBao obj = new Pdf_MatBao();
                // An unparsable or null Id is swallowed here, leaving both fields of obj null;
                // with nulls omitted, the request then goes out with the body {}.
                try
                {
                    Result_CreateInvoice objInvoice = JsonConvert.DeserializeObject<Result_CreateInvoice>(request?.Id);
                    if (objInvoice != null)
                    {
                        // Only the invoice number and the lookup code are copied into the download
                        // request.
                        obj.maSoHDon = objInvoice.maSoHDon;
                        obj.MaTraCuu = objInvoice.maTraCuu;
                    }
                }
                catch (Exception ex)
                {
                }

                objInput = await GetViewPdf_Server(obj);

                if (objInput?.Success ?? false)
                {
                    // FileData holds the bytes that GetViewPdf_Server decoded from Base64.
                    result = new HttpResult(objInput.FileData)
                    {
                        ContentType = MimeTypes.Pdf
                    };
                }
                else
                {
                    // A rejection by the server becomes HTTP 400 with Code_Fail, whatever status
                    // the server itself returned.
                    result = new HttpResult(new
                    {
                        Code = Common.Code_Fail,
                        Message = objInput.Message
                    }, System.Net.HttpStatusCode.BadRequest);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a Base64 decoding error raised in GetViewPdf_Server,
                // become HTTP 400 with Code_Exception, and the message is copied into the log
                // Description.
                msg = ex.Message;
                result = new HttpResult(new
                {
                    Code = Common.Code_Exception,
                    Message = msg
                }, System.Net.HttpStatusCode.BadRequest);
            }

            // Here IsSuccess follows objInput.Success directly, because this method builds an
            // HttpResult rather than a coded view model.
            LogFile log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = objInput?.Success ?? false,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_GetViewPdf,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = JsonConvert.SerializeObject(request),
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = objInput?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogContent
                },
                Description = msg
            };
            Common.WriteLog(log);

            return result;
        }

        /// <summary>
        /// Not offered by this service: it returns Code_UrlNotSupport and sends no request.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> GetLinkPdfAsync(GetLinkPdf request)
        {
            ResultViewModel<ResultInvoiceViewModel> result = null;

            try
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// Listing invoices is not offered by this service; it returns Code_UrlNotSupport and sends
        /// no request.
        /// </summary>
        public async Task<ResultListViewModel<HoaDonBase>> GetListHoaDonAsync(GetListHoaDon request)
        {
            ResultListViewModel<HoaDonBase> result = null;

            try
            {
                result = new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                result = new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// Fetching a single invoice is not offered by this service; it returns Code_UrlNotSupport
        /// and sends no request.
        /// </summary>
        public async Task<ResultViewModel<HoaDonBase>> GetHoaDonAsync(GetHoaDon request)
        {
            ResultViewModel<HoaDonBase> result = null;

            try
            {
                result = new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// Maps the caller's invoice into one Invoice_MatBao and posts it through Create_Server. On
        /// success it returns the lookup code and invoice number packed as a JSON string. A log
        /// entry is written in every outcome.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> CreateInvoiceAsync(CreateInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result = null;
            Result_MatBao<List<Result_MatBao<Result_CreateInvoice>>> objInput = null;
            LogFile log;

            try
            {
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }

                // One fresh GUID is used as both MaTraCuu and MTChieu, so these two fields always
                // carry the same value for an invoice created here. KHMSHDon, LoaiHDon, TCHDon,
                // LoaiTraHang, DVTTe and TGia are fixed values; only the KHHDon series comes from
                // configuration.
                string gid = Guid.NewGuid().ToString();
                // ArisingDate is read as day/month/year, falling back to the current time, and
                // written as year-month-dayThour:minute:second with a quoted Z appended as text,
                // so a date-only input gives midnight. The buyer name falls back to Buyer when
                // CusName is null. TTCKTMai sums the product discounts and is null when Products
                // is null. Line numbers STT are 1-based, so three products get 1, 2 and 3.
                Invoice_MatBao invoice = new Invoice_MatBao()
                {
                    KHMSHDon = "1",
                    KHHDon = Common._CauHinh.KyHieu,
                    MaTraCuu = gid,
                    MTChieu = gid,
                    NLap = (Common.ToDatetime(request.ArisingDate, "dd/MM/yyyy") ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss'Z'"),
                    LoaiHDon = 0,
                    TCHDon = 0,
                    LoaiTraHang = 0,
                    DVTTe = 704,
                    TGia = 1,
                    HTTToan = request.PaymentMethod,
                    GChu = null,
                    NMua_Ten = request.CusName ?? request.Buyer,
                    NMua_MST = request.CusTaxCode,
                    NMua_DChi = request.CusAddress,
                    NMua_MKHang = request.CusCode,
                    NMua_SDThoai = request.CusPhone,
                    NMua_DCTDTu = null,
                    NMua_HVTNMHang = request.Buyer,
                    NMua_STKNHang = request.CusBankNo,
                    NMua_TNHang = request.CusBankName,
                    TTCKTMai = request.Products?.Sum(x => x.DiscountAmount),
                    TGTKhac = 0,
                    TgThTien = request.Total,
                    TgTThue = request.VatAmount,
                    TgTTTBSo = request.Amount,
                    TgTTTBChu = request.AmountInWords,
                    DSHHDVu = request.Products?.Select((x, i) => new DSHHDVu()
                    {
                        TChat = 1,
                        STT = i + 1,
                        MHHDVu = x.Code,
                        THHDVu = x.ProdName,
                        DVTinh = x.ProdUnit,
                        SLuong = x.ProdQuantity,
                        DGia = x.ProdPrice,
                        ThTienChuaCK = x.GetAmountNoVatNoDiscount(),
                        TLCKhau = x.Discount,
                        STCKhau = x.DiscountAmount,
                        ThTien = x.Total,
                        TSuat = x.VatRate.ToDouble(),
                        TThue = x.VATAmount,
                        TgTien = x.Amount
                    })?.ToList()
                };

                // The endpoint takes a list, so a one-element list is sent and only the first
                // per-invoice result is read back below.
                objInput = await Create_Server(new List<Invoice_MatBao>() { invoice });
                if (objInput?.Success ?? false)
                {
                    // This object becomes the identifier handed back to the caller;
                    // GetViewPdfAsync and PhatHanhInvoiceAsync deserialize it again to find this
                    // invoice.
                    Result_CreateInvoice obj = new Result_CreateInvoice();
                    obj.maTraCuu = objInput?.Data?.FirstOrDefault()?.Data?.maTraCuu;
                    obj.maSoHDon = objInput?.Data?.FirstOrDefault()?.Data?.maSoHDon;

                    // camelCase names with nulls omitted: if maSoHDon is null, the identifier
                    // holds only the maTraCuu key.
                    JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver(),
                        NullValueHandling = NullValueHandling.Ignore
                    };
                    // InvoiceId and InvoiceNo receive the same JSON string.
                    result = new ResultViewModel<ResultInvoiceViewModel>()
                    {
                        Code = Common.Code_Success,
                        Data = new ResultInvoiceViewModel()
                        {
                            InvoiceId = JsonConvert.SerializeObject(obj, serializerSettings),
                            InvoiceNo = JsonConvert.SerializeObject(obj, serializerSettings)
                        }
                    };
                }
                else
                {
                    // The code is the server's ErrorCode as text, or null when objInput is null.
                    result = new ResultViewModel<ResultInvoiceViewModel>()
                    {
                        Code = objInput?.ErrorCode.ToString(),
                        Message = objInput?.Message
                    };
                }
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            // Input records the caller's request as JSON; the Request and Response data come from
            // objInput and are null if Create_Server threw before returning.
            log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = (result?.Code ?? string.Empty) == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_CreateInvoice,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = JsonConvert.SerializeObject(request),
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = objInput?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogContent
                },
                Description = (result?.Code == Common.Code_Exception) ? result?.Message : string.Empty
            };
            Common.WriteLog(log);

            return result;
        }

        /// <summary>
        /// Editing is not offered by this service; it returns Code_UrlNotSupport and sends no
        /// request.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> EditInvoiceAsync(EditInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result = null;

            try
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// Deleting is not offered by this service; it returns Code_UrlNotSupport and sends no
        /// request.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> DeleteInvoiceAsync(DeleteInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result = null;

            try
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// Signs an invoice: IdHoaDonDienTu is parsed as the JSON identifier produced by
        /// CreateInvoiceAsync, and its maSoHDon is sent to the sign endpoint. A log entry is
        /// written in every outcome.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> PhatHanhInvoiceAsync(PhatHanhInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result = null;
            Result_MatBao<Result_PhatHanh> objInput = null;
            LogFile log;

            try
            {
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }
                Result_CreateInvoice obj = new Result_CreateInvoice();
                // Parse failures, including a null IdHoaDonDienTu, are swallowed here, leaving obj
                // as the empty instance created above.
                try
                {
                    obj = JsonConvert.DeserializeObject<Result_CreateInvoice>(request?.IdHoaDonDienTu);
                }
                catch (Exception ex)
                {

                }

                objInput = await PhatHanh_Server(obj.maSoHDon);
                // Three outcomes: success gives Code_Success, a server rejection gives its
                // ErrorCode as text, and a null objInput gives Code_Fail.
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = (objInput?.Success ?? false) ? Common.Code_Success : (objInput?.ErrorCode.ToString() ?? Common.Code_Fail),
                    Message = objInput?.Message
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }

            log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = (result?.Code ?? string.Empty) == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_PhatHanhInvoice,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = JsonConvert.SerializeObject(request),
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = objInput?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = objInput?.LogContent
                },
                Description = (result?.Code == Common.Code_Exception) ? result?.Message : string.Empty
            };
            Common.WriteLog(log);

            return result;
        }

        /// <summary>
        /// Posts the invoices as camelCase JSON with nulls dropped and a bearer token. It returns
        /// an envelope with Success false unless the server reports success, and the raw reply, URL
        /// and body are attached to it in every case.
        /// </summary>
        private async Task<Result_MatBao<List<Result_MatBao<Result_CreateInvoice>>>> Create_Server(List<Invoice_MatBao> data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1
            };
            var client = new RestClient(options);

            string url = "/api/invoice/create-invoice";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", ("Bearer " + Common._CauHinh.Token));
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            string body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);

            RestResponse response = await client.ExecuteAsync(request);

            Result_MatBao<List<Result_MatBao<Result_CreateInvoice>>> obj = new Result_MatBao<List<Result_MatBao<Result_CreateInvoice>>>()
            {
                Success = false
            };

            // The body is parsed twice: first with untyped Data to read Success and the error
            // fields, and only when the server reports success into the typed list.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var objTem = JsonConvert.DeserializeObject<Result_MatBao<object>>(response.Content);
                if (objTem?.Success ?? false)
                {
                    obj = JsonConvert.DeserializeObject<Result_MatBao<List<Result_MatBao<Result_CreateInvoice>>>>(response.Content);
                }
                else
                {
                    obj.Message = objTem?.Message;
                    obj.ErrorCode = objTem?.ErrorCode ?? 0;
                }
            }
            else
            {
                // A non-200 reply keeps its numeric HTTP status as ErrorCode (for example 401
                // stays 401) and takes its message from the transport exception when one exists.
                obj.Message = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // Set after both branches so the log entry sees the reply and the sent body even on
            // failure.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;

            return obj;
        }

        /// <summary>
        /// Sends the invoice number under the key maSoHDon to the sign endpoint; with a null ma the
        /// property is dropped and the body is {}. Parsing and error mapping match Create_Server.
        /// </summary>
        private async Task<Result_MatBao<Result_PhatHanh>> PhatHanh_Server(string ma)
        {
            var data = new { MaSoHDon = ma };

            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1
            };
            var client = new RestClient(options);

            string url = "/api/invoice/sign-invoice";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", ("Bearer " + Common._CauHinh.Token));
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            string body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);

            RestResponse response = await client.ExecuteAsync(request);

            Result_MatBao<Result_PhatHanh> obj = new Result_MatBao<Result_PhatHanh>()
            {
                Success = false
            };

            // Same two-step parse as Create_Server: Success is read from an untyped envelope
            // before the typed Result_PhatHanh is bound.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var objTem = JsonConvert.DeserializeObject<Result_MatBao<object>>(response.Content);
                if (objTem?.Success ?? false)
                {
                    obj = JsonConvert.DeserializeObject<Result_MatBao<Result_PhatHanh>>(response.Content);
                }
                else
                {
                    obj.Message = objTem?.Message;
                    obj.ErrorCode = objTem?.ErrorCode ?? 0;
                }
            }
            else
            {
                obj.Message = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;

            return obj;
        }

        /// <summary>
        /// Requests the invoice file and, on success, decodes data_PDF_Base64 into FileData. A
        /// decoding error is thrown out of this method and lands in GetViewPdfAsync's catch.
        /// </summary>
        private async Task<Result_MatBao<Result_Pdf>> GetViewPdf_Server(Pdf_MatBao data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1
            };
            var client = new RestClient(options);

            string url = "/api/invoice/download-invoice";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", ("Bearer " + Common._CauHinh.Token));
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            // The camelCase resolver writes MaTraCuu as maTraCuu, and null fields are left out of
            // the body.
            string body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);

            RestResponse response = await client.ExecuteAsync(request);

            Result_MatBao<Result_Pdf> obj = new Result_MatBao<Result_Pdf>()
            {
                Success = false
            };

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var objTem = JsonConvert.DeserializeObject<Result_MatBao<object>>(response.Content);
                if (objTem?.Success ?? false)
                {
                    obj = JsonConvert.DeserializeObject<Result_MatBao<Result_Pdf>>(response.Content);
                    // FromBase64String turns the text in data_PDF_Base64 into the raw bytes that
                    // GetViewPdfAsync returns as the PDF body.
                    obj.FileData = Convert.FromBase64String(obj.Data.data_PDF_Base64);
                }
                else
                {
                    obj.Message = objTem?.Message;
                    obj.ErrorCode = objTem?.ErrorCode ?? 0;
                }
            }
            else
            {
                obj.Message = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // Set after both branches so GetViewPdfAsync can log the reply and the sent body even
            // when the download failed.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;

            return obj;
        }
    }
}
