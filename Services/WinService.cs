/*
 * Implements IInvoiceService against a remote HTTP JSON invoice API whose base URL and credentials
 * come from Common._CauHinh. Only create, issue (PhatHanh) and PDF-link lookup contact the server;
 * the other operations return a fixed result. Each of those three builds an InvoiceInput, calls
 * one private *_Server helper and maps the Result_Win it gets into a ResultViewModel. After the
 * try/catch, it writes a LogFile through Common.WriteLog from the body, path and raw content the
 * helper stored on Result_Win. GetLinkPdfAsync chains two calls: the check_signed reply supplies
 * the invoice code and signed flag that choose the link endpoint.
 */
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using ConnectInvoice.Models.Log;
using ConnectInvoice.Models.Win;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using ServiceStack;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ConnectInvoice.Services
{
    /// <summary>
    /// Holds no instance state; every method reads the shared Common._CauHinh configuration when it
    /// runs, so configuration changes take effect on the next call.
    /// </summary>
    public class WinService : IInvoiceService
    {
        public async Task<ResultViewModel<InfoBase>> GetInfoAsync(GetInfo request)
        {
            try
            {
                // Success here comes from Common.InitInfoBase(null) alone, with no server call;
                // the catch only handles an exception thrown by that helper.
                ResultViewModel<InfoBase> result = new ResultViewModel<InfoBase>()
                {
                    Code = Common.Code_Success,
                    Data = Common.InitInfoBase(null)
                };
                return result;
            }
            catch (Exception ex)
            {
                return new ResultViewModel<InfoBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message,
                };
            }
        }

        /// <summary>
        /// Login is not offered by this service: the result carries Code_Other and the
        /// not-supported message, and nothing is sent to the server.
        /// </summary>
        public async Task<ResultLoginViewModel> LoginAsync()
        {
            var result = new ResultLoginViewModel()
            {
                Code = Common.Code_Other,
                Message = Common.Msg_UrlNotSupport,
            };
            return result;
        }

        public async Task<HttpResult> GetViewPdfAsync(GetViewPdf request)
        {
            // Unlike the other unsupported methods, this answers with an HTTP 404 whose body puts
            // the not-supported message in the data field rather than a message field.
            return new HttpResult(new { code = Common.Code_UrlNotSupport, data = Common.Msg_UrlNotSupport }, HttpStatusCode.NotFound);
        }

        public async Task<ResultViewModel<ResultInvoiceViewModel>> GetLinkPdfAsync(GetLinkPdf request)
        {
            ResultViewModel<ResultInvoiceViewModel> result;
            Result_Win responseCheckSigned = null;
            Result_Win response = null;
            try
            {
                // Id is copied into request.InvRef before logging, so the serialized request
                // written to the log also shows the InvRef that was sent.
                request.InvRef = request.Id;
                // Body for check_signed; only these three fields are set, and the helpers drop
                // null properties, so the JSON carries just invRef, invSerial and invName.
                var model = new InvoiceInput()
                {
                    invRef = request.InvRef,
                    invSerial = Common._CauHinh.KyHieu,
                    invName = "1",
                };
                // An empty Id lands in the catch below and yields Code_Exception; both responses
                // are then still null, so the log holds no request or response data and its
                // Description is this message.
                if (string.IsNullOrEmpty(model.invRef)) { throw new Exception("(Braterel) Chưa có InvRef(Id hóa đơn gốc)"); }


                //- B1 - Check đã ký chưa: 
                //gọi hàm Check_Signed(invSerial, invRef)
                responseCheckSigned = await Check_Signed_Server(model);
                // A failed check stops the flow: the link call is skipped and the check's
                // errorMessage is returned with Code_Fail.
                if (responseCheckSigned.isSuccess)
                {
                    // The link body names the same configured symbol and "1" as invSign and
                    // invSample instead of invSerial and invName; invCode is null when the check
                    // returned no data and is then omitted from the JSON.
                    var modelGetLink = new InvoiceInput()
                    {
                        invRef = request.InvRef,
                        invSign = Common._CauHinh.KyHieu,
                        invSample = "1",
                        invCode = responseCheckSigned.data_Check_Signed?.invcCode
                    };
                    // Only signed == 1 counts as signed; a missing data object or any other value
                    // sends the request to get_link_byref.
                    var isDaKy = responseCheckSigned.data_Check_Signed?.signed == 1;

                    //- B2 – Get Link
                    //Nếu đã ký => gọi hàm Get_Link(invSign, invSample, invCode)
                    //Nếu CHƯA ký => gọi hàm Get_Link_ByRef(invRef)
                    response = await Get_Link_Server(modelGetLink, isDaKy);
                    if (response.isSuccess)
                    {
                        // Inside this branch isSuccess is true, so Code is Code_Success; Link
                        // stays null when the reply had no link data.
                        result = new ResultViewModel<ResultInvoiceViewModel>()
                        {
                            Code = response.isSuccess ? Common.Code_Success : response.ErrorCode.ToString(),
                            Message = response.errorMessage,
                            Data = new ResultInvoiceViewModel()
                            {
                                Link = response.data_GetLink?.link
                            }
                        };
                    }
                    else
                    {
                        result = new ResultViewModel<ResultInvoiceViewModel>()
                        {
                            Code = Common.Code_Fail,
                            Message = response.errorMessage
                        };
                    }
                }
                else
                {
                    result = new ResultViewModel<ResultInvoiceViewModel>()
                    {
                        Code = Common.Code_Fail,
                        Message = responseCheckSigned.errorMessage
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
            // The log prefers the link call's body, path and content; when that call never ran
            // (failed check or exception before it) it falls back to the check_signed response.
            // Request.Url is the fixed text "localhost", while the endpoint path actually called
            // goes into Response.Url.
            var log = new LogFile()
            {
                Id = Guid.NewGuid(),
                IsSuccess = (result?.Code ?? string.Empty) == Common.Code_Success,
                InvoiceService = Common._CauHinh.InvoiceService,
                Action = Common.Log_GetLinkPdf,
                LogDate = DateTime.Now,
                TaxCode = Common._CauHinh.MaSoThue,
                Input = JsonConvert.SerializeObject(request),
                Request = new LogFileDetail()
                {
                    Url = "localhost",
                    QueryDate = DateTime.Now,
                    Data = response == null ? responseCheckSigned?.LogBody : response?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = response == null ? responseCheckSigned?.LogUrl : response?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = response == null ? responseCheckSigned?.LogContent : response?.LogContent
                },
                Description = result?.Code == Common.Code_Exception ? result?.Message : $"Step 1: Check signed{Environment.NewLine}Step 2: if signed=>call: get_link; else=>call: get_link_byref"
            };
            // Logging sits outside the try, so an exception from WriteLog is not turned into a
            // result and reaches the caller instead.
            Common.WriteLog(log);
            return result;
        }

        public async Task<ResultViewModel<HoaDonBase>> GetHoaDonAsync(GetHoaDon request)
        {
            try
            {
                // Looking up a single invoice is not offered; the catch can only see an exception
                // from building this fixed result.
                return new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                return new ResultViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
        }

        public async Task<ResultListViewModel<HoaDonBase>> GetListHoaDonAsync(GetListHoaDon request)
        {
            try
            {
                // Listing invoices is not offered either and returns the same not-supported code
                // and message.
                return new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_UrlNotSupport,
                    Message = Common.Msg_UrlNotSupport
                };
            }
            catch (Exception ex)
            {
                return new ResultListViewModel<HoaDonBase>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
        }

        public async Task<ResultViewModel<ResultInvoiceViewModel>> CreateInvoiceAsync(CreateInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result;
            Result_Win response = null;
            try
            {
                // A new GUID becomes the invoice reference on every call, so sending the same
                // request twice creates two distinct references. The issue and link methods
                // identify invoices by the same invRef field.
                request.InvRef = Guid.NewGuid().ToString();
                // Dates use the local clock in yyyy-MM-dd form; invCustomer is "1" when a buyer
                // tax code is given, else "0". Sub-total and discount are sums over the products,
                // e.g. amounts 100 and 50 give invSubTotal 150. A null Products list makes Sum
                // throw, which the catch turns into Code_Exception. Null fields are left out of
                // the JSON.
                var data = new InvoiceInput()
                {
                    invName = "1",
                    invSerial = Common._CauHinh.KyHieu,
                    invNumber = null,
                    invDate = DateTime.Now.ToString("yyyy-MM-dd"),
                    invCustomer = string.IsNullOrEmpty(request.CusTaxCode) ? "0" : "1",
                    invRef = request.InvRef,
                    invRefDate = DateTime.Now.ToString("yyyy-MM-dd"),
                    buyerTax = request.CusTaxCode,
                    buyerCode = request.CusCode,
                    buyerName = request.Buyer,
                    buyerCompany = request.CusName,
                    buyerAddress = request.CusAddress,
                    buyerAcc = request.CusBankNo,
                    buyerBank = request.CusBankName,
                    buyerEmail = request.CusEmail,
                    buyerPhone = request.CusPhone,
                    buyerFax = null,
                    invSubTotal = Convert.ToDecimal(request.Products.Sum(x => x.GetAmountNoVatNoDiscount())),
                    invVatRate = Convert.ToDecimal(request.GetVatRate()),
                    invVatAmount = Convert.ToDecimal(request.VatAmount),
                    invDscnAmnt = Convert.ToDecimal(request.Products.Sum(x => x.DiscountAmount)),
                    invTotalAmount = Convert.ToDecimal(request.Amount),
                    invPayment = ToPaymentMethodName(request.PaymentMethod),
                    invExchangeRate = "1",
                    invCurrency = "VND",
                    note = null,
                    cusType = null,
                    invAutoSign = "0",
                    items = request.Products.Select(x => new Item()
                    {
                        itemCode = null,
                        itemName = x.ProdName,
                        itemPack = null,
                        itemDate = null,
                        itemUnit = x.ProdUnit,
                        itemQuantity = Convert.ToDecimal(x.ProdQuantity),
                        itemPrice = Convert.ToDecimal(x.ProdPrice),
                        itemVatRate = Common.StringToDecimal(x.VatRate),
                        itemVatAmnt = Convert.ToDecimal(x.VATAmount),
                        itemAmountNoVat = Convert.ToDecimal(x.GetAmountNoVatNoDiscount()), // (Thành tiền của hàng hóa dịch vụ)/(1+Thuế suất)
                        isDscnItem = (x.Discount ?? 0) > 0 ? "1" : "0",
                        itemDscnAmnt = Convert.ToDecimal(x.DiscountAmount),
                        itemPromo = "0",
                        itemNote = null,
                    }).ToList()
                };
                // Lines are numbered from 1 in list order as strings, e.g. three products get
                // itemNo "1", "2", "3".
                if (data?.items?.Count() > 0)
                {
                    int stt = 0;
                    foreach (var item in data.items)
                    {
                        stt++;
                        item.itemNo = stt.ToString();
                    }
                }
                if (string.IsNullOrEmpty(data.invRef)) { throw new Exception("(Braterel) Chưa có InvRef(Id hóa đơn gốc)"); }
                // Create_Server only throws on transport-level or JSON parse errors; HTTP failures
                // come back as data on Result_Win.
                response = await Create_Server(data);

                // On failure Code is the numeric ErrorCode as text, e.g. an HTTP 500 gives "500",
                // while a 200 reply with isSuccess false uses the code from the server JSON. Data
                // is filled with the reference even when the call failed.
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = response.isSuccess ? Common.Code_Success : response.ErrorCode.ToString(),
                    Message = response.errorMessage,
                    Data = new ResultInvoiceViewModel()
                    {
                        InvoiceId = request.InvRef,//Id hóa đơn gốc
                        InvoiceNo = request.InvRef,//Mã truy cứu
                    }
                };
            }
            catch (Exception ex)
            {
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message,
                };
            }
            // Here Description is empty unless an exception occurred; request and response data
            // stay null when the failure happened before Create_Server returned.
            var log = new LogFile()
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
                    Data = response?.LogBody
                },
                Response = new LogFileDetail()
                {
                    Url = response?.LogUrl,
                    QueryDate = DateTime.Now,
                    Data = response?.LogContent
                },
                Description = result?.Code == Common.Code_Exception ? result?.Message : string.Empty,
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
            catch (Exception ex)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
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
            catch (Exception ex)
            {
                return new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = Common.Code_Exception,
                    Message = ex.Message
                };
            }
        }

        public async Task<ResultViewModel<ResultInvoiceViewModel>> PhatHanhInvoiceAsync(PhatHanhInvoice request)
        {
            ResultViewModel<ResultInvoiceViewModel> result;
            Result_Win response = null;
            try
            {
                // IdHoaDonDienTu is the reference being issued; the body has the same three-field
                // shape as the check_signed request.
                request.InvRef = request.IdHoaDonDienTu;
                var model = new InvoiceInput()
                {
                    invRef = request.InvRef,
                    invSerial = Common._CauHinh.KyHieu,
                    invName = "1",
                };
                if (string.IsNullOrEmpty(model.invRef)) { throw new Exception("(Braterel) Chưa có InvRef(Id hóa đơn gốc)"); }


                response = await PhatHanh_Server(model);
                // Issuing returns only a code and message; no Data is set on this result.
                result = new ResultViewModel<ResultInvoiceViewModel>()
                {
                    Code = response.isSuccess ? Common.Code_Success : response.ErrorCode.ToString(),
                    Message = response.errorMessage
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
            // Same log layout as CreateInvoiceAsync, tagged with the PhatHanh action.
            var log = new LogFile()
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

        /// <summary>
        /// Returns a label with the configured InvoiceService name, without contacting the server.
        /// </summary>
        public string Test()
        {
            return "Win: " + Common._CauHinh.InvoiceService;
        }

        #region sub
        /// <summary>
        /// Maps payment codes; the three recognised values pass through unchanged and anything
        /// else, including null or a different case such as "tm", becomes "KHAC".
        /// </summary>
        private string ToPaymentMethodName(string paymentMethod)
        {
            var methodName = string.Empty;
            switch (paymentMethod)
            {
                case "TM": methodName = "TM"; break;
                case "CK": methodName = "CK"; break;
                case "TM/CK": methodName = "TM/CK"; break;
                default: methodName = "KHAC"; break;
            }
            return methodName;
        }
        #endregion
        #region call api
        private async Task<Result_Win> Create_Server(InvoiceInput data)
        {
            // Base URL falls back to an empty string when unset; every request sends HTTP Basic
            // credentials from configuration, and a new client is created per call.
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1,
                Authenticator = new HttpBasicAuthenticator(Common._CauHinh.UserName, Common._CauHinh.Password)
            };
            var client = new RestClient(options);
            // Path relative to the configured base URL; it is also stored as LogUrl for the log.
            var url = "/api/invoice/add_type_2";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            // Property names are camel-cased and nulls are left out, so unset InvoiceInput fields
            // never appear in the body.
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            // ExecuteAsync reports HTTP and transport failures through the response instead of
            // throwing, which is why the status is checked next.
            RestResponse response = await client.ExecuteAsync(request);

            Result_Win obj = new Result_Win();
            // Only status 200 is parsed; any other code, including other 2xx values and 0 when no
            // HTTP response arrived, fills errorMessage (exception text first) and ErrorCode from
            // the status.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                obj = JsonConvert.DeserializeObject<Result_Win>(response.Content);
            } else
            {
                obj.errorMessage = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // The untyped data payload is parsed a second time into the create-invoice model only
            // when isSuccess is set; otherwise dataCreateInvoice stays null.
            obj.dataCreateInvoice = obj.isSuccess ? JsonConvert.DeserializeObject<ResultWin_Data_CreateInvoice>(obj.data?.ToString()) : null;
            // Raw content, path and sent body are kept on the result so the calling method can
            // write them to its log.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;
            return obj;
        }

        /// <summary>
        /// Same request pattern as Create_Server against sign_invoice, but no typed data is parsed
        /// from the reply.
        /// </summary>
        private async Task<Result_Win> PhatHanh_Server(InvoiceInput data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1,
                Authenticator = new HttpBasicAuthenticator(Common._CauHinh.UserName, Common._CauHinh.Password)
            };
            var client = new RestClient(options);
            var url = "/api/invoice/sign_invoice";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            RestResponse response = await client.ExecuteAsync(request);
            // A fresh Result_Win is replaced by the parsed body on 200, so error fields on it are
            // only set by the else branch.
            Result_Win obj = new Result_Win();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                obj = JsonConvert.DeserializeObject<Result_Win>(response.Content);
            } else
            {
                obj.errorMessage = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // Content is stored even for error responses, so the log shows what the server sent
            // back.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;
            return obj;
        }

        /// <summary>
        /// Same pattern again; the typed check data is parsed inside the 200 branch, so it is never
        /// attempted for an error status.
        /// </summary>
        private async Task<Result_Win> Check_Signed_Server(InvoiceInput data)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1,
                Authenticator = new HttpBasicAuthenticator(Common._CauHinh.UserName, Common._CauHinh.Password)
            };
            var client = new RestClient(options);
            var url = "/api/invoice/check_signed";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            RestResponse response = await client.ExecuteAsync(request);
            Result_Win obj = new Result_Win();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                obj = JsonConvert.DeserializeObject<Result_Win>(response.Content);
                // signed and invcCode read by GetLinkPdfAsync come from this typed object; a 200
                // reply with isSuccess false leaves it null.
                obj.data_Check_Signed = obj.isSuccess ? JsonConvert.DeserializeObject<ResultWin_Data_Check_Signed>(obj.data?.ToString()) : null;
            }
            else
            {
                obj.errorMessage = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // These log fields are what GetLinkPdfAsync falls back to when the link call is
            // skipped.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;
            return obj;
        }

        /// <summary>
        /// The same body goes to either endpoint; only the path depends on isDaKy.
        /// </summary>
        private async Task<Result_Win> Get_Link_Server(InvoiceInput data, bool isDaKy)
        {
            var options = new RestClientOptions(Common._CauHinh.Url ?? "")
            {
                MaxTimeout = -1,
                Authenticator = new HttpBasicAuthenticator(Common._CauHinh.UserName, Common._CauHinh.Password)
            };
            var client = new RestClient(options);
            // A signed invoice is fetched by get_link, an unsigned one by get_link_byref; the
            // chosen path is also what gets logged.
            var url = isDaKy ? "/api/invoice/get_link" : "/api/invoice/get_link_byref";
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Content-Type", "application/json");
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            var body = JsonConvert.SerializeObject(data, serializerSettings);
            request.AddStringBody(body, DataFormat.Json);
            RestResponse response = await client.ExecuteAsync(request);
            // Error handling matches the other helpers: non-200 responses fill errorMessage and
            // ErrorCode instead of parsing the body.
            Result_Win obj = new Result_Win();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                obj = JsonConvert.DeserializeObject<Result_Win>(response.Content);
            }
            else
            {
                obj.errorMessage = response.ErrorException?.Message ?? response.ErrorMessage;
                obj.ErrorCode = (int)response.StatusCode;
            }
            // Parsed after the status branch, so a non-200 reply only reaches this line with
            // isSuccess unset by the server, and the link data is set only for a successful reply.
            obj.data_GetLink = obj.isSuccess ? JsonConvert.DeserializeObject<ResultWin_Data_GetLink>(obj.data?.ToString()) : null;
            // Raw content, the chosen path and the body are kept for the log written by
            // GetLinkPdfAsync.
            obj.LogContent = response.Content;
            obj.LogUrl = url;
            obj.LogBody = body;
            return obj;
        }
        #endregion
    }
}
