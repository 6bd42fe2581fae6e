/*
 * Wraps the invoice service's HTTP API for a desktop client: login, invoice series lookup, saving
 * and deleting invoices, signing, listing, printing, XML export and certificate queries. Each
 * method builds its own HttpClient and request and prefixes the path with Common._CauHinh.Url.
 * Every method except Login sends Common._CauHinh.Token in the Authorization header, and Login is
 * the only method here that writes that token, so Login must succeed before the others are called.
 * Failure handling differs by method: some report through FrmMain.Frm.UpdateMessage, some return a
 * result with Code "1", and the rest let exceptions reach the caller.
 */
using ConnectInvoice.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Microsoft.AspNet.SignalR.Client;
using System.Security.Cryptography.X509Certificates;

namespace ConnectInvoice.Services
{
    /// <summary>
    /// Has no fields of its own; all configuration and the session token are read from and written
    /// to Common._CauHinh, which is shared with the rest of the program.
    /// </summary>
    public class MApiService
    {
        public async Task Login()
        {
            try
            {
                // The tax code from configuration is sent in the Ma_dvcs field alongside the user
                // name and password.
                var model = new LoginViewModel
                {
                    UserName = Common._CauHinh.UserName,
                    Password = Common._CauHinh.Password,
                    Ma_dvcs = Common._CauHinh.MaSoThue
                };
                string body = JsonConvert.SerializeObject(model);
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/Account/Login")
                {
                    Content = new StringContent(body, null, "application/json"),
                    
                };
                var response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsAsync<ResultLoginViewModel>();
                    // The token is replaced only when both the HTTP status and the service's Code
                    // report success; otherwise the previous Token stays unchanged.
                    if(result.Code == Common.Code_Success)
                    {
                        Common._CauHinh.Token = result.Token;
                    }
                }
                // On a non-success status this throws, and the catch passes the message to
                // UpdateMessage; on success the body is read a second time as text and echoed to
                // the console.
                response.EnsureSuccessStatusCode();
                Console.WriteLine(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                FrmMain.Frm.UpdateMessage(ex.Message);
            }
        }

        public async Task<ResultListViewModel<KyHieuHoaDonViewModel>> LoadKyHieuHoaDon(int type)
        {
            try
            {
                var client = new HttpClient();
                // The type argument is passed through unchanged as the Type query value.
                var request = new HttpRequestMessage(HttpMethod.Get, $"{Common._CauHinh.Url}/api/Invoice68/GetTypeInvoiceSeries?Type={type}");
                request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
                
                var response = await client.SendAsync(request);
                // The HTTP status is not checked here; whatever body comes back is deserialized
                // into the result type.
                return await response.Content.ReadAsAsync<ResultListViewModel<KyHieuHoaDonViewModel>>();
            }
            catch (Exception ex)
            {
                // Any exception becomes Code "1" with an empty Data list, so callers can iterate
                // Data without a null check.
                return new ResultListViewModel<KyHieuHoaDonViewModel> { Code = "1", Message = ex.Message, Data = new List<KyHieuHoaDonViewModel>() };
            }
        }

        /// <summary>
        /// Has no try block, so network and deserialization exceptions propagate to the caller.
        /// </summary>
        public async Task<ResultViewModel<HoaDonViewModel>> GetById(string id)
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, Common._CauHinh.Url + "/api/InvoiceApi78/GetInfoInvoice?id="+ id);
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
           
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsAsync<ResultViewModel<HoaDonViewModel>>();
        }

        public async Task<ResultViewModel<HoaDonViewModel>> Create(HoaDonViewModel data)
        {
            var serializerSettings = new JsonSerializerSettings();
            serializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            // Create, Update and Delete all post to the same Save endpoint with the invoice
            // wrapped in a one-element list; only the Action number differs.
            List<HoaDonViewModel> list = new List<HoaDonViewModel> { data };
            // The camel-case resolver also renames the anonymous type's properties, producing a
            // body such as {"action":1,"data":[{...}]}.
            string body = JsonConvert.SerializeObject(new { Action = 1, Data = list }, serializerSettings);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/InvoiceApi78/Save")
            {
                Content = new StringContent(body, null, "application/json"),

            };
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);            
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsAsync<ResultViewModel<HoaDonViewModel>>();
        }

        public async Task<ResultViewModel<HoaDonViewModel>> Update(HoaDonViewModel data)
        {
            var serializerSettings = new JsonSerializerSettings();
            serializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            List<HoaDonViewModel> list = new List<HoaDonViewModel> { data };
            // Action 2 selects an update on the shared Save endpoint.
            string body = JsonConvert.SerializeObject(new { Action = 2, Data = list }, serializerSettings);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/InvoiceApi78/Save")
            {
                Content = new StringContent(body, null, "application/json"),

            };
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
            
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsAsync<ResultViewModel<HoaDonViewModel>>();
        }

        public async Task<ResultViewModel<HoaDonViewModel>> Delete(HoaDonViewModel data)
        {
            var serializerSettings = new JsonSerializerSettings();
            serializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            List<HoaDonViewModel> list = new List<HoaDonViewModel> { data };
            // Action 3 selects a delete on the shared Save endpoint.
            string body = JsonConvert.SerializeObject(new { Action = 3, Data = list }, serializerSettings);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/InvoiceApi78/Save")
            {
                Content = new StringContent(body, null, "application/json"),

            };
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
            
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsAsync<ResultViewModel<HoaDonViewModel>>();
        }

        public async Task<ResultViewModel<string>> PhatHanh(HoaDonViewModel data)
        {
            var serializerSettings = new JsonSerializerSettings();
            serializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            // Only the invoice's Hoadon68_id is sent, serialized as {"id":...}.
            string body = JsonConvert.SerializeObject(new { Id = data.Hoadon68_id }, serializerSettings);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/InvoiceApi78/Sign")
            {
                Content = new StringContent(body, null, "application/json"),

            };
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
            // Unlike the other requests, signing also sends the tax code; a null MaSoThue is sent
            // as an empty value.
            request.Headers.Add("TaxCode", Common._CauHinh.MaSoThue ?? "");
            
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsAsync<ResultViewModel<string>>();
        }

        public async Task<byte[]> PrintInvoice(string id)
        {
            try
            {
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Get, Common._CauHinh.Url + "/api/InvoiceApi78/PrintInvoice?id=" + id);
                request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
                
                var response = await client.SendAsync(request);
                // The raw bytes are returned whatever the status code, so an error body would also
                // be returned as bytes.
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception ex)
            {
                FrmMain.Frm.UpdateMessage(ex.Message);
                // Callers must check for null, which signals that the error has already been shown
                // through UpdateMessage.
                return null;
            }
        }

        public async Task<ResultListViewModel<HoaDonViewModel>> GetListHoaDon(string tuNgay, string denNgay, string kyHieu)
        {
            try
            {
                // Dates are expected as day/month/year and rewritten as year-month-day, for
                // example "05/03/2024" becomes "2024-03-05"; input in any other shape throws
                // FormatException, which the catch below turns into Code "1".
                string ngayBatDau = DateTime.ParseExact(tuNgay, "dd/MM/yyyy", new System.Globalization.CultureInfo("vi")).ToString("yyy-MM-dd");
                string ngayKetThuc = DateTime.ParseExact(denNgay, "dd/MM/yyyy", new System.Globalization.CultureInfo("vi")).ToString("yyy-MM-dd");
                // No serializer settings are passed, so these property names are sent exactly as
                // written.
                string body = JsonConvert.SerializeObject(new { date_from = ngayBatDau, date_to = ngayKetThuc, Hdon68_ky_hieu = kyHieu });
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, Common._CauHinh.Url + "/api/InvoiceApi78/GetInvoices")
                {
                    Content = new StringContent(body, null, "application/json"),

                };
                request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
                var response = await client.SendAsync(request);
                return await response.Content.ReadAsAsync<ResultListViewModel<HoaDonViewModel>>();
            }
            catch (Exception ex)
            {
                return new ResultListViewModel<HoaDonViewModel> { Code = "1", Message = ex.Message, Data = new List<HoaDonViewModel>() };
            }

        }

        public async Task<ResultViewModel<string>> GetXml(string id)
        {
            try
            {
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Get, Common._CauHinh.Url + "/api/Invoice68/ExportXml?id=" + id);
                request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
                
                var response = await client.SendAsync(request);
                // The body is read before the status check so that, on failure, the server's text
                // becomes the Message.
                string xml = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    return new ResultViewModel<string> { Code = "1", Message = xml };
                return new ResultViewModel<string> { Code = Common.Code_Success, Data = xml };
            }
            catch (Exception ex)
            {
                FrmMain.Frm.UpdateMessage(ex.Message);
                // Returns null rather than a result object, so callers must test for null as well
                // as for Code.
                return null;
            }
        }

        /// <summary>
        /// Has no try block; the certificate list is returned as unparsed text and its format is
        /// left to the caller.
        /// </summary>
        public async Task<ResultViewModel<string>> GetListCertificate()
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, Common._CauHinh.Url + "/api/Invoice/GetListCertificates");
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
            
            var response = await client.SendAsync(request);
            string cer = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                return new ResultViewModel<string> { Code = "1", Message = cer };
            return new ResultViewModel<string> { Code = Common.Code_Success, Data = cer };
        }

        public async Task<ResultViewModel<string>> CertAccept()
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, Common._CauHinh.Url + "/api/Pattern/GetSerialAcceptInvoice");
            request.Headers.Add("Authorization", "Bear " + Common._CauHinh.Token);
           
            var response = await client.SendAsync(request);
            string cer = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                return new ResultViewModel<string> { Code = "1", Message = cer };
            // Text that begins with "[" is passed through as a JSON array; anything else is parsed
            // as a JSON object and only its "message" value is kept. A missing "message" gives
            // null Data, and a body that is not a JSON object makes Parse throw to the caller.
            var data = (cer.StartsWith("[")) ? cer : JObject.Parse(cer)["message"]?.ToString();
            return new ResultViewModel<string> { Code = Common.Code_Success, Data = data };
        }

        
    }
}
