/*
 * Connects the invoice service interface to a remote REST invoice API whose base URL comes from
 * the shared Common._CauHinh settings. Before each operation that calls the API, the shared token
 * is checked with CheckIsValidToken. If that check fails, LoginAsync runs first and writes the new
 * token and expiry back into Common._CauHinh, where the private *_Server helpers read it for the
 * Bearer header. Each helper returns a Viet.Result_Viet that carries both the outcome and the
 * LogUrl, LogBody and LogContent values. The public method maps that result to its own view model
 * and writes one LogFile through Common.WriteLog after its try/catch. Several interface members do
 * no remote work and only report a not-supported code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ServiceStack;
using RestSharp;
using ConnectInvoice.Services;
using ConnectInvoice.Models.Log;
using Newtonsoft.Json;
using Viet = ConnectInvoice.Models.Viet;

namespace ConnectInvoice.Services
{
    /// <summary>
    /// Holds no fields of its own. All state it reads or changes, such as the token, its timestamps
    /// and the base URL, lives in Common._CauHinh and is shared with whatever else uses those
    /// settings.
    /// </summary>
    public class VietService : IInvoiceService
    {
        /// <summary>
        /// Returns a label plus the configured InvoiceService value, which shows which
        /// implementation answered.
        /// </summary>
        public string Test()
        {
            return "Viet: " + Common._CauHinh.InvoiceService;
        }
        #region INFO
        /// <summary>
        /// Makes no remote call. It returns whatever Common.InitInfoBase(null) builds, and the
        /// method has no await, so it completes synchronously.
        /// </summary>
        public async Task<ResultViewModel<InfoBase>> GetInfoAsync(GetInfo request)
        {
            try
            {
                return new ResultViewModel<InfoBase> { Code = Common.Code_Success, Data = Common.InitInfoBase(null) };
            }
            catch (Exception e)
            {
                return new ResultViewModel<InfoBase> { Code = Common.Code_Exception, Message = e.Message };
            }
        }
        /// <summary>
        /// Signs in with the tax code and the password passed through Common.ToSha256. It stores
        /// the returned token and expiry in Common._CauHinh and logs the attempt. Callers in this
        /// class ignore its return value and rely only on the stored token.
        /// </summary>
        public async Task<ResultLoginViewModel> LoginAsync()
        {
            Viet.Result_Login_Viet responseViewModel = null;
            var model = new {
                userName = Common._CauHinh.MaSoThue,
                password = Common.ToSha256(Common._CauHinh.Password)
            };
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(model);
            // This copy of the body is used for every log entry, and its password is replaced by
            // asterisks so the hashed value is never written to the log.
            var logBody = Newtonsoft.Json.JsonConvert.SerializeObject(new { model.userName, password = "***" });
            ResultLoginViewModel result;
            try
            {
                // The timestamp is set before the request is sent, so it changes even when the
                // sign-in fails or throws.
                Common._CauHinh.TokenDatetime = DateTime.Now;
                var options = new RestSharp.RestClientOptions(Common._CauHinh.Url??"")
                {
                    MaxTimeout = -1
                };
                var client = new RestSharp.RestClient(options);
                var url = "/api/v1/sign-in";
                var request = new RestSharp.RestRequest(url, RestSharp.Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddStringBody(body, RestSharp.DataFormat.Json);
                var response = await client.ExecuteAsync(request);
                Console.WriteLine(response.Content);
                // Deserialization happens whatever the HTTP status is. A body that is not the
                // expected JSON throws and lands in the catch, and in that case responseViewModel
                // stays null for the log below.
                responseViewModel = Newtonsoft.Json.JsonConvert.DeserializeObject<Viet.Result_Login_Viet>(response.Content);
                Common._CauHinh.Token = responseViewModel.accessToken;
                // A missing expiry becomes 0 through GetValueOrDefault. On a non-OK status the
                // token is still overwritten with whatever accessToken the body held.
                Common._CauHinh.ExpiresIn = responseViewModel.accessTokenExpired.GetValueOrDefault();
                responseViewModel.LogContent = response.Content;
                responseViewModel.LogUrl = url;
                responseViewModel.LogBody = logBody;
                // Only HTTP 200 counts as success. Any other status uses the enum name as the
                // code, for example "Unauthorized", and takes the first server message as the
                // text.
                result = new ResultLoginViewModel
                {
                    Code = response.StatusCode == System.Net.HttpStatusCode.OK ? Common.Code_Success : response.StatusCode.ToString(),
                    Message = response.StatusCode == System.Net.HttpStatusCode.OK ? string.Empty : responseViewModel.message.FirstOrDefault()
                };
            }
            catch (Exception ex)
            {
                // After any exception the expiry is recorded as -1. How that value affects later
                // token checks is decided by CheckIsValidToken.
                Common._CauHinh.ExpiresIn = -1;
                result = new ResultLoginViewModel
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
            // The request detail carries the fixed label "localhost" and the masked body, while
            // the response detail carries the API path and raw content. Description is filled only
            // for exception results.
            var log = new LogFile
            {
                Id = Guid.NewGuid(),
                IsSuccess = result?.Code == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_Login,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,                
                Input = logBody,
                Request = new LogFileDetail
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = responseViewModel?.LogBody
                },
                Response = new LogFileDetail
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
        /// Streams the invoice PDF back as an HttpResult on success. Every failure, whether
        /// reported by the server or thrown, becomes a 400 response with a JSON code and message.
        /// The login result is not checked, so the export call uses whatever token is stored.
        /// </summary>
        public async Task<HttpResult> GetViewPdfAsync(GetViewPdf request)
        {
            Viet.Result_Viet response = null;
            var msg = string.Empty;
            HttpResult result;
            try
            {
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }
                response = await GetViewPdf_Server(request.Id);
                // The result of response.CheckIsSuccess decides the branch. On success FileData
                // holds the raw bytes that GetViewPdf_Server copied from a non-JSON response.
                if (response.CheckIsSuccess())
                    result = new HttpResult(response.FileData) { ContentType = "application/pdf" };
                else
                {
                    msg = "Lỗi";
                    // Server-reported failures get a fixed short message rather than the server's
                    // own text. That text is still kept in the log's response data.
                    result = new HttpResult(new { Code = Common.Code_Fail, Message = msg }, System.Net.HttpStatusCode.BadRequest);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                result = new HttpResult(new { Code = Common.Code_Exception, Message = msg }, System.Net.HttpStatusCode.BadRequest);
            }

            // IsSuccess is taken from the server response rather than from result, so a response
            // that is null because something threw logs as false. Description holds msg, which
            // stays empty on success.
            var log = new LogFile
            {
                Id = Guid.NewGuid(),
                IsSuccess = response?.CheckIsSuccess() ?? false,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_GetViewPdf,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = Newtonsoft.Json.JsonConvert.SerializeObject(request),
                Request = new LogFileDetail
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = response?.LogBody
                },
                Response = new LogFileDetail
                {
                    Url = response?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = response?.LogContent
                },
                Description = msg
            };
            Common.WriteLog(log);
            return result;
        }
        #endregion

        #region HOA_DON_GTGT

        /// <summary>
        /// Reports Code_UrlNotSupport with its message. The try/catch around a constant return only
        /// keeps the same shape as the other operations.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> GetLinkPdfAsync(GetLinkPdf request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_UrlNotSupport, Message = Common.Msg_UrlNotSupport };
            }
            catch (Exception ex)
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_Exception, Message = ex.Message };
            }
        }

        /// <summary>
        /// Listing invoices is not offered for this service and always answers with the
        /// not-supported code.
        /// </summary>
        public async Task<ResultListViewModel<HoaDonBase>> GetListHoaDonAsync(GetListHoaDon request)
        {
            try
            {
                return new ResultListViewModel<HoaDonBase> { Code = Common.Code_UrlNotSupport, Message = Common.Msg_UrlNotSupport };
            }
            catch (Exception e)
            {
                return new ResultListViewModel<HoaDonBase> { Code = Common.Code_Exception, Message = e.Message };
            }
        }

        /// <summary>
        /// Fetching a single invoice is likewise answered only with the not-supported code.
        /// </summary>
        public async Task<ResultViewModel<HoaDonBase>> GetHoaDonAsync(GetHoaDon request)
        {
            try
            {
                return new ResultViewModel<HoaDonBase> { Code = Common.Code_UrlNotSupport, Message = Common.Msg_UrlNotSupport };
            }
            catch (Exception e)
            {
                return new ResultViewModel<HoaDonBase> { Code = Common.Code_Exception, Message = e.Message };
            }
        }

        /// <summary>
        /// Maps the caller's invoice request to the service's invoice model, posts it through
        /// Create_Server and returns the server invoice id. Any exception, including one from a
        /// null Products list, is turned into a Code_Exception result and still logged.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> CreateInvoiceAsync(CreateInvoice request)
        {
            Viet.Result_Viet response = null;
            ResultViewModel<ResultInvoiceViewModel> result = null;
            try
            {
                if (!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }                
                // Currency is always VND at rate 1, and the series comes from the configured
                // KyHieu. The date is parsed as dd/MM/yyyy and re-emitted as yyyy-MM-dd, or left
                // null when parsing yields nothing, in which case the serializer drops it.
                // isTaxReduction is false both for a zero ratio and for a null one.
                var data = new Viet.Invoice_Viet
                {
                    currency = "VND",
                    exchangeRate = 1,
                    date = Common.ToDatetime(request.ArisingDate,"dd/MM/yyyy")?.ToString("yyyy-MM-dd"),
                    serial = Common._CauHinh.KyHieu,
                    customerCompanyName = request.CusName,
                    customerName = request.Buyer,
                    customerTaxCode = request.CusTaxCode,
                    customerFullAddress = request.CusAddress,
                    customerPhone = request.CusPhone,
                    customerEmail = request.CusEmail,
                    customerBankAccount = request.CusBankNo,
                    customerBankName = request.CusBankName,
                    taxRate = request.GetVatRate()?.ToString(),
                    isTaxReduction = request.AdjustRatio > 0,
                    taxReduction = request.AdjustRatio,
                    total = request.Total,
                    taxMoney = request.VatAmount,
                    totalAfterTax = request.Amount,
                    totalAfterTaxVnese = request.AmountInWords,
                    invoiceProduct = request.Products.Select((x, i) => new Viet.InvoiceProduct
                    {
                        no = i + 1,
                        type = 1,
                        name = x.ProdName,
                        quantity = x.ProdQuantity,
                        unit = x.ProdUnit,
                        unitPrice = x.ProdPrice,
                        unitPriceAfterTax = 0,
                        taxRate = x.VatRate,                        
                        taxMoney = x.VATAmount,                        
                        taxReductionRate = request.AdjustRatio,
                        taxReduction = x.Amount * (request.AdjustRatio??0) / 100,                                                                        
                        discount = x.Discount,                        
                        totalUnitPrice = x.GetAmountNoVatNoDiscount(),
                        totalUnitPriceAfterTax = x.Amount
                    }).ToList()
                };
                response = await Create_Server(data);
                // A null response counts as failure here instead of throwing.
                if (response?.CheckIsSuccess() ?? false)
                {
                    // The server's invoiceId fills both InvoiceId and InvoiceNo. When it is
                    // absent, both fall back to the caller's InvRef.
                    result = new ResultViewModel<ResultInvoiceViewModel>
                    {
                        Code = Common.Code_Success,
                        Data = new ResultInvoiceViewModel
                        {
                            InvoiceId = response?.data?.invoiceId != null ? response?.data?.invoiceId.ToString() : request.InvRef,
                            InvoiceNo = response?.data?.invoiceId != null ? response?.data?.invoiceId.ToString() : request.InvRef
                        }
                    };

                }
                else
                {
                    // On failure the server's result string and message pass straight through, so
                    // the code may be "failed" as set by Create_Server for a non-200 reply.
                    result = new ResultViewModel<ResultInvoiceViewModel> { Code = response?.result, Message = response?.message };
                }

            }
            catch (Exception e)
            {
                result = new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_Exception, Message = e.Message };
            }
            var log = new LogFile
            {
                Id = Guid.NewGuid(),
                IsSuccess = result?.Code == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_CreateInvoice,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = Newtonsoft.Json.JsonConvert.SerializeObject(request),
                Request = new LogFileDetail
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = response?.LogBody
                },
                Response = new LogFileDetail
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

        /// <summary>
        /// Editing is not offered and always returns the not-supported code.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> EditInvoiceAsync(EditInvoice request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_UrlNotSupport, Message = Common.Msg_UrlNotSupport };
            }
            catch (Exception e)
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_Exception, Message = e.Message };
            }
        }

        /// <summary>
        /// Deleting is not offered and always returns the not-supported code.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> DeleteInvoiceAsync(DeleteInvoice request)
        {
            try
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_UrlNotSupport, Message = Common.Msg_UrlNotSupport };
            }
            catch (Exception e)
            {
                return new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_Exception, Message = e.Message };
            }
        }

        /// <summary>
        /// Issues a single invoice by wrapping its id in a one-element list for the batch endpoint.
        /// The outcome is judged by the PhatHanh-specific check on the response.
        /// </summary>
        public async Task<ResultViewModel<ResultInvoiceViewModel>> PhatHanhInvoiceAsync(PhatHanhInvoice request)
        {
            Viet.Result_Viet response = null;
            ResultViewModel<ResultInvoiceViewModel> result;
            try
            {
                if(!Common._CauHinh.CheckIsValidToken())
                {
                    await LoginAsync();
                }                               
                var model = new List<string> { request.IdHoaDonDienTu };
                response = await PhatHanh_Server(model);
                // The code is Code_Success only when CheckIsSuccess_PhatHanh returns true.
                // Otherwise it is the server's result string, or Code_Fail when the response or
                // its result is null. The message comes from GetErrorMessage_PhatHanh in both
                // cases.
                result = new ResultViewModel<ResultInvoiceViewModel>
                {
                    Code = !(response?.CheckIsSuccess_PhatHanh() ?? false) ? response?.result ?? Common.Code_Fail : Common.Code_Success,
                    Message = response?.GetErrorMessage_PhatHanh()
                };
            }
            catch (Exception e)
            {
                result = new ResultViewModel<ResultInvoiceViewModel> { Code = Common.Code_Exception, Message = e.Message };
            }
            var log = new LogFile
            {
                Id = Guid.NewGuid(),
                IsSuccess = result?.Code == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_PhatHanhInvoice,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = Newtonsoft.Json.JsonConvert.SerializeObject(request),
                Request = new LogFileDetail
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = response?.LogBody
                },
                Response = new LogFileDetail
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
        /// <summary>
        /// Posts the invoice with the current Bearer token and always returns a non-null
        /// Result_Viet. Its log fields are set on every path that does not throw.
        /// </summary>
        private async Task<Viet.Result_Viet> Create_Server(Viet.Invoice_Viet data)
        {
            var options = new RestSharp.RestClientOptions(Common._CauHinh.Url??"")
            {
                MaxTimeout = -1
            };
            var client = new RestSharp.RestClient(options);
            var url = "/api/v1/invoice/create";
            var request = new RestSharp.RestRequest(url, RestSharp.Method.Post);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + Common._CauHinh.Token);
            // Property names are camel-cased and null members are left out, so optional customer
            // fields the caller did not supply are not sent at all.
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, RestSharp.DataFormat.Json);            
            var response = await client.ExecuteAsync(request);
            // Starts from an empty result so the non-OK branch and the fallback parse have an
            // object to fill.
            Viet.Result_Viet obj = new Viet.Result_Viet();
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                try
                {
                    // The reply is first read in the Result_Viet shape. If that throws, it is read
                    // again as Result_Viet_Other, whose message list is joined with ", ", so
                    // ["a","b"] becomes "a, b" and a null list becomes an empty string.
                    obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Viet.Result_Viet>(response.Content);
                }
                catch (Exception)
                {
                    var objOther = Newtonsoft.Json.JsonConvert.DeserializeObject<Viet.Result_Viet_Other>(response.Content);
                    obj.result = objOther.result;
                    obj.message = objOther.message == null ? string.Empty : string.Join(", ", objOther.message);
                }
            }
            else
            {
                // Any non-200 status is reduced to result "failed". The message is taken from the
                // transport exception if there is one, otherwise from RestSharp's ErrorMessage.
                obj.result = "failed";
                obj.message = response.ErrorException?.Message ?? response.ErrorMessage;
            }
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            // LogBody holds the full serialized invoice that was actually sent.
            obj.LogBody = body;
            return obj;            
        }
        /// <summary>
        /// Posts the id list as {"ids":[...]} to the issue endpoint. Unlike Create_Server there is
        /// no second reply shape, so an unreadable 200 body throws into the caller's catch.
        /// </summary>
        private async Task<Viet.Result_Viet> PhatHanh_Server(List<string> list)
        {            
            var data = new
            {
                ids = list
            };
            var options = new RestSharp.RestClientOptions(Common._CauHinh.Url??"")
            {
                MaxTimeout = -1
            };
            var client = new RestSharp.RestClient(options);
            var url = "/api/v1/invoice/issue-invoices-mtt";
            var request = new RestSharp.RestRequest(url, RestSharp.Method.Post);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + Common._CauHinh.Token);
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),                
                NullValueHandling = NullValueHandling.Ignore
            };
            // The same camel-case, null-omitting settings are used here, although the anonymous
            // object has only the ids member.
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, RestSharp.DataFormat.Json);
            var response = await client.ExecuteAsync(request);
            Viet.Result_Viet obj = new Viet.Result_Viet();
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Viet.Result_Viet>(response.Content);
            }
            else
            {
                // Non-200 replies follow the same "failed" convention as Create_Server, which
                // keeps failure handling uniform in the callers.
                obj.result = "failed";
                obj.message = response.ErrorException?.Message ?? response.ErrorMessage;
            }
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;
            return obj;            
        }
        /// <summary>
        /// Requests the export for one invoice id, which is appended to the path unchanged. The
        /// reply is either a JSON status body or the file itself.
        /// </summary>
        private async Task<Viet.Result_Viet> GetViewPdf_Server(string id)
        {            
            var options = new RestSharp.RestClientOptions(Common._CauHinh.Url??"")
            {
                MaxTimeout = -1
            };
            var client = new RestSharp.RestClient(options);
            var url = "/api/v1/invoice/export/" + id;
            var request = new RestSharp.RestRequest(url, RestSharp.Method.Get);
            request.AddHeader("Authorization", "Bearer " + Common._CauHinh.Token);
            var response = await client.ExecuteAsync(request);
            Viet.Result_Viet obj = new Viet.Result_Viet();
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // An exact "application/json" content type means the server answered with a status
                // object instead of a file, and that object is parsed as Result_Viet.
                if(response.ContentType == "application/json")
                {
                    obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Viet.Result_Viet>(response.Content);
                    obj.LogContent = response.Content;
                }
                else
                {
                    // Every other content type on a 200 is treated as the file. Only the content
                    // type is logged, so binary data never reaches the log.
                    obj.FileData = response.RawBytes;
                    obj.LogContent = response.ContentType;
                }
            }
            else
            {
                obj.result = "failed";
                obj.message = response.ErrorException?.Message ?? response.ErrorMessage;
            }            
            obj.LogUrl = url;
            // A GET has no body, so the id is logged as the request data instead.
            obj.LogBody = id;
            return obj;
        }
        #endregion
    }
}
