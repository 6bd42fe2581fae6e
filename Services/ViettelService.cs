/*
 * Builds draft e-invoices from an incoming invoice request and posts them to the Viettel e-invoice
 * REST API, logging in first when the shared configuration reports the stored token as not valid.
 * All connection settings and token state live in Common._CauHinh: LoginAsync writes Token,
 * TokenDatetime and ExpiresIn there, and the server helpers read Url, Token and MaSoThue from it.
 * Login and invoice creation each end by writing one LogFile through Common.WriteLog, whether they
 * succeed, fail or throw. The PDF, list, lookup, edit, delete and issue operations answer with the
 * not-supported code and do not contact the server.
 */
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using RestSharp;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.Models.Log;
using ConnectInvoice.Models.Viettel;
using Newtonsoft.Json.Linq;
using ServiceStack.Text;

namespace ConnectInvoice.Services
{
    /// <summary>
    /// Implements IInvoiceService for the Viettel provider. It keeps no fields of its own, so every
    /// call depends on the process-wide Common._CauHinh.
    /// </summary>
    public class ViettelService : IInvoiceService
    {
        #region private function

        /// <summary>
        /// Passes the codes "TM", "CK" and "TM/CK" through unchanged and maps every other value to
        /// "KHAC". Null also reaches the default branch. The match is case-sensitive, so "ck"
        /// becomes "KHAC".
        /// </summary>
        private string ToPaymentMethodName(string paymentMethod)
        {
            String PaymentMethodName = string.Empty;
            switch (paymentMethod)
            {
                case "TM":
                    PaymentMethodName = "TM";
                    break;
                case "CK":
                    PaymentMethodName = "CK";
                    break;
                case "TM/CK":
                    PaymentMethodName = "TM/CK";
                    break;
                default:
                    PaymentMethodName = "KHAC";
                    break;
            }

            return PaymentMethodName;
        }
        #endregion

        #region Main
        /// <summary>
        /// Returns the provider label followed by the configured service name, for example
        /// "Viettel: " plus InvoiceService.
        /// </summary>
        public string Test()
        {
            return "Viettel: " + Common._CauHinh.InvoiceService;
        }
        /// <summary>
        /// Ignores the request and wraps Common.InitInfoBase() in a success result. Any exception
        /// from that call is returned as Code_Exception with its message instead of being thrown.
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
            catch (Exception e)
            {
                return new ResultViewModel<InfoBase>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }
        }
        /// <summary>
        /// Posts the configured credentials as JSON to /auth/login and stores the returned token
        /// and lifetime in the shared configuration. Other calls reuse that token until
        /// CheckIsValidToken rejects it. The result code is Code_Success only for HTTP 200.
        /// </summary>
        public async Task<ResultLoginViewModel> LoginAsync()
        {
            Login_Viettel responseViewModel = null;
            var model = new
            {
                username = Common._CauHinh.UserName,
                password = Common._CauHinh.Password
            };
            string body = JsonConvert.SerializeObject(model);
            // A copy of the login body with the password replaced by "***". Only this copy is
            // written to the log, so the real password never reaches it.
            var logModel = new
            {
                username = Common._CauHinh.UserName,
                password = "***"
            };
            string logBody = JsonConvert.SerializeObject(logModel);
            ResultLoginViewModel result;
            try
            {
                // The token timestamp is taken before the request is sent, so the expiry window is
                // counted from send time rather than from the reply.
                Common._CauHinh.TokenDatetime = DateTime.Now;
                var options = new RestClientOptions(Common._CauHinh.Url ?? "")
                {
                    MaxTimeout = -1
                };
                var client = new RestClient(options);
                var url = "/auth/login";
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddStringBody(body, DataFormat.Json);
                RestResponse response = await client.ExecuteAsync(request);
                Console.WriteLine(response.StatusCode);
                // A null or empty body makes this throw or return null. Either way the next line
                // then fails, and control lands in the catch block.
                responseViewModel = JsonConvert.DeserializeObject<Login_Viettel>(response.Content);
                // The stored token is replaced whatever the status code was. A non-200 reply
                // therefore leaves access_token from the error body in place, which is null if
                // that body has none. A missing expires_in is stored as 0.
                Common._CauHinh.Token = responseViewModel.access_token;
                Common._CauHinh.ExpiresIn = responseViewModel.expires_in ?? 0;
                responseViewModel.LogUrl = url;
                responseViewModel.LogBody = logBody;
                // On a non-200 reply the code is the status name, for example "Unauthorized", and
                // the message comes from the body's title field.
                result = new ResultLoginViewModel()
                {
                    Code = response.StatusCode == System.Net.HttpStatusCode.OK ? Common.Code_Success : response.StatusCode.ToString(),
                    Message = response.StatusCode == System.Net.HttpStatusCode.OK ? string.Empty : responseViewModel.title
                };
            }
            catch (Exception ex)
            {
                // Any exception sets the expiry to -1. This is distinct from the 0 used when the
                // server simply omits expires_in.
                Common._CauHinh.ExpiresIn = -1;
                result = new ResultLoginViewModel()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
            // If the call threw before the reply was parsed, responseViewModel is null, so the
            // request and response data in the log stay null. The exception message goes into
            // Description.
            var log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = result?.Code == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_Login,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = logBody,
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = responseViewModel?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = responseViewModel?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = responseViewModel?.LogContent
                },
                Description = result?.Code == Common.Code_Exception ? result?.Message : string.Empty
            };
            Common.WriteLog(log);
            return result;
        }
        /// <summary>
        /// Always answers HTTP 400 carrying the not-supported code and message. The catch branch
        /// returns a fixed message rather than the exception text.
        /// </summary>
        public async Task<HttpResult> GetViewPdfAsync(GetViewPdf request)
        {
            try
            {
                return new HttpResult(new
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                }, System.Net.HttpStatusCode.BadRequest);
            }
            catch (Exception)
            {
                return new HttpResult(new
                {
                    Code = Common.Code_Exception,
                    Message = "Lỗi"
                }, System.Net.HttpStatusCode.BadRequest);
            }
        }
        /// <summary>
        /// Always returns the not-supported code and never contacts the server.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> GetLinkPdfAsync(GetLinkPdf request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
        }
        /// <summary>
        /// Always returns the not-supported code and an empty list result.
        /// </summary>
        public async Task<ResultListViewModel<HoaDonBase>> GetListHoaDonAsync(GetListHoaDon request)
        {
            try
            {
                return new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception e)
            {
                return new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }

        }
        /// <summary>
        /// Always returns the not-supported code for single-invoice lookups.
        /// </summary>
        public async Task<ResultViewModel<HoaDonBase>> GetHoaDonAsync(GetHoaDon request)
        {
            try
            {
                return new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception e)
            {
                return new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }
        }
        /// <summary>
        /// Maps the request to a ViettelInvoice, sends it as a draft through Create_Server, and
        /// turns the reply into a ResultViewModel. Every outcome, including exceptions, is logged
        /// afterwards.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> CreateInvoiceAsync(CreateInvoice request)
        {
            Result_Viettel<ViettelInvoice> response = null;

            ResultViewModel<ResultInvoiceViewModel> result;
            try
            {
                // The result of LoginAsync is not checked. If that login fails, the draft is still
                // sent with whatever token is stored, and the server's reply decides the outcome.
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }
                var model = new ViettelInvoice()
                {
                    GeneralInvoiceInfo = new GeneralInvoiceInfo()
                    {
                        InvoiceType = "1",
                        TemplateCode = Common._CauHinh.TemplateCode,
                        InvoiceSeries = Common._CauHinh.KyHieu,
                        CurrencyCode = "VND",
                        AdjustmentType = "1",
                        PaymentStatus = true,
                        CusGetInvoiceRight = true,
                        AdjustAmount20 = request.AdjustRatio,
                    },
                    SellerInfo = null, //khi gửi hóa đơn nháp thì không gửi cái node này, vì mã số thuế dùng để gửi  HĐĐT bên Viettel sẽ mặc định lấy theo tham số truyền vào 
                    BuyerInfo = new BuyerInfo()
                    {
                        BuyerName = request.Buyer,
                        BuyerLegalName = request.CusName,
                        BuyerTaxCode = request.CusTaxCode,
                        BuyerAddressLine = request.CusAddress,
                        BuyerPhoneNumber = request.CusPhone,
                        BuyerEmail = request.CusEmail,
                        BuyerBankName = request.CusBankName,
                        BuyerBankAccount = request.CusBankNo,
                    },
                    Payments = new List<Payments>()
                    {
                        new()
                        {
                            PaymentMethodName = ToPaymentMethodName(request.PaymentMethod)
                        },
                    },
                    TaxBreakdowns = request.Products.GroupBy(x => x.VatRate)
                        .Select
                        (x => new TaxBreakdowns()
                        {
                            TaxPercentage = Common.StringToDecimal(x.Key),
                        }).ToList(),
                    ItemInfo = request.Products.Select(
                        x => new ItemInfo()
                        {
                            ItemName = x.ProdName,
                            UnitName = x.ProdUnit,
                            UnitPrice = Convert.ToDecimal(x.ProdPrice),
                            Quantity = Convert.ToDecimal(x.ProdQuantity),
                            Selection = 1,
                            ItemTotalAmountWithoutTax = Convert.ToDecimal(x.GetAmountNoVatNoDiscount()),
                            TaxPercentage = Common.StringToDecimal(x.VatRate),
                            TaxAmount = Convert.ToDecimal(x.VATAmount),
                            Discount = Convert.ToDecimal(x.Discount),
                            AdjustRatio = request.AdjustRatio,

                        }).ToList()
                };
                response = await Create_Server(model);
                string idTemp = Guid.NewGuid().ToString();//Tạm thời do bên viettel trả về dữ liệu lỗi
                // Comparing with true also covers a null response, which falls through to the
                // error branch.
                if (response?.CheckIsSuccess() == true)
                {
                    // InvoiceId and InvoiceNo always receive the same value. It is the server's
                    // invoiceNo if present, otherwise the request's InvRef, otherwise the random
                    // GUID created just above. For example, with no invoiceNo and InvRef "A1",
                    // both fields become "A1".
                    result = new ResultViewModel<ResultInvoiceViewModel>()
                    {
                        Code = Common.Code_Success,
                        Data = new ResultInvoiceViewModel()
                        {
                            //nếu không tìm được invoiceno thì lấy tạm inv_ref
                            InvoiceId = response?.result?.invoiceNo ?? (request.InvRef ?? idTemp),
                            InvoiceNo = response?.result?.invoiceNo ?? (request.InvRef ?? idTemp),
                        }
                    };
                }
                else
                {
                    // The code and message come from the reply object. When Create_Server got a
                    // non-200 reply, these reflect the errorCode and description it filled in.
                    result = new ResultViewModel<ResultInvoiceViewModel>()
                    {
                        Code = response.GetStatusCode(),
                        Message = response.GetErrorMessage()
                    };
                }

            }
            catch (Exception e)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }

            // Input logs the whole incoming request. The request and response data are the
            // camelCase JSON body that was sent and the raw reply, both carried back by
            // Create_Server. If Create_Server threw, these stay null.
            var log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = result?.Code == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_CreateInvoice,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = JsonConvert.SerializeObject(request),
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = response?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = response?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = response?.LogContent
                },
                Description = result?.Code == Common.Code_Exception ? result?.Message : string.Empty
            };
            Common.WriteLog(log);
            return result;
        }
        public async Task<ResultViewModel<ResultInvoiceViewModel>> EditInvoiceAsync(EditInvoice request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception e)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }
        }
        public async Task<ResultViewModel<ResultInvoiceViewModel>> DeleteInvoiceAsync(DeleteInvoice request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception e)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }
        }
        public async Task<ResultViewModel<ResultInvoiceViewModel>> PhatHanhInvoiceAsync(PhatHanhInvoice request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception e)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = e.Message
                };
            }
        }
        #endregion


        #region PhatHanh
        /// <summary>
        /// Posts an invoice to the createInvoice endpoint with the same headers and JSON settings
        /// as Create_Server. It returns the deserialized body without checking the status and
        /// without filling any log fields.
        /// </summary>
        private async Task<Result_Viettel<ViettelInvoice>> PhatHanh_Server(ViettelInvoice data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1
            };
            var client = new RestClient(options);
            // The supplier tax code appears both in the path and in the supplierTaxCode header.
            var request = new RestRequest("/services/einvoiceapplication/api/InvoiceAPI/InvoiceWS/createInvoice/" + Common._CauHinh.MaSoThue, Method.Post);
            // The API takes the access token as a cookie rather than as an Authorization header.
            request.AddHeader("Cookie", "access_token=" + Common._CauHinh.Token);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("supplierTaxCode", Common._CauHinh.MaSoThue);
            // Property names are camel-cased and null properties are left out. A null SellerInfo
            // is therefore absent from the JSON, not sent as null.
            JsonSerializerSettings serializerSettings = new()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data,serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            RestResponse response = await client.ExecuteAsync(request);
            return JsonConvert.DeserializeObject<Result_Viettel<ViettelInvoice>>(response.Content);
        }
        #endregion

        #region Create
        /// <summary>
        /// Posts the invoice to the createOrUpdateInvoiceDraft endpoint for the configured tax
        /// code. It returns the parsed reply with the sent body, the URL and the raw content
        /// attached for logging.
        /// </summary>
        private async Task<Result_Viettel<ViettelInvoice>> Create_Server(ViettelInvoice data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1
            };
            var client = new RestClient(options);
            string url = $"/services/einvoiceapplication/api/InvoiceAPI/InvoiceWS/createOrUpdateInvoiceDraft/{Common._CauHinh.MaSoThue}";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Cookie", "access_token=" + Common._CauHinh.Token);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("supplierTaxCode", Common._CauHinh.MaSoThue);
            JsonSerializerSettings serializerSettings = new()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            RestResponse response = await client.ExecuteAsync(request);
            // Starts with an empty result so the non-200 branch has an object to put its error
            // details on.
            Result_Viettel<ViettelInvoice> responseObj = new();
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // On 200 the parsed body replaces the empty object. An empty body deserializes to
                // null, and the next assignments then throw, which CreateInvoiceAsync turns into
                // Code_Exception.
                responseObj = JsonConvert.DeserializeObject<Result_Viettel<ViettelInvoice>>(response.Content);
            }
            else
            {
                // Prefers the transport exception's message over RestSharp's ErrorMessage. The
                // error code is the status name, for example "BadRequest". When no response
                // arrives at all, the status is 0 and the code becomes "0".
                responseObj.description = response.ErrorException?.Message ?? response.ErrorMessage;
                responseObj.errorCode = response.StatusCode.ToString();
            }
            // These fields are copied after either branch, so failed calls also carry their body,
            // URL and raw reply back for the log.
            responseObj.LogContent = response.Content;
            responseObj.LogUrl = url;
            responseObj.LogBody = body;
            return responseObj;
        }
        #endregion
    }
}
