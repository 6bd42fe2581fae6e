// Stand-in for the e-invoice providers' servers (Viettel, WIN, Mat Bao, VietInvoice), which can't be had here:
// one HTTP server on loopback that plays each provider's API as ConnectBraterelInvoice's services call it.
// It checks the account it was started with and the tokens it issued, keeps the invoices it is sent in memory,
// numbers and issues them, and renders their PDFs (PDFsharp). Start: ProviderStub.exe <port> <user> <password> <taxCode>
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ProviderStub
{
    public class StoredInvoice
    {
        public string Provider { get; set; }
        public string Id { get; set; }
        public string LookupCode { get; set; }
        public int? Number { get; set; }
        public bool Issued { get; set; }
        /// <summary>The invoice as the program sent it</summary>
        public JObject Body { get; set; }
    }

    public class ProviderServer
    {
        public const string Viettel = "Viettel", Win = "WIN", MatBao = "MatBao", Viet = "VietInvoice";

        private class Reply
        {
            public int Status = 200;
            public object Json;
            public byte[] Pdf;
        }

        private class FontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo("InvoiceFont");

            public byte[] GetFont(string faceName)
            {
                var dejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
                return File.ReadAllBytes(File.Exists(dejaVu) ? dejaVu : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"));
            }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string userName, password, taxCode;
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly List<StoredInvoice> invoices = new List<StoredInvoice>();

        static ProviderServer()
        {
            GlobalFontSettings.FontResolver = new FontResolver();
        }

        public ProviderServer(int port, string userName, string password, string taxCode)
        {
            this.userName = userName;
            this.password = password;
            this.taxCode = taxCode;
            Url = "http://localhost:" + port;
            listener.Prefixes.Add(Url + "/");
        }

        public string Url { get; }

        public IReadOnlyList<StoredInvoice> Invoices
        {
            get { lock (invoices) return invoices.ToList(); }
        }

        public static void Main(string[] args)
        {
            var server = new ProviderServer(int.Parse(args[0]), args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("ProviderStub (Viettel, WIN, Mat Bao, VietInvoice): " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    _ = Task.Run(() => Handle(context));
                }
            });
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                Reply reply;
                lock (invoices)
                    reply = Answer(context.Request, string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.Parse(body));
                var bytes = reply.Pdf ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply.Json));
                response.StatusCode = reply.Status;
                response.ContentType = reply.Pdf != null ? "application/pdf" : "application/json; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                var bytes = Encoding.UTF8.GetBytes(ex.Message);
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                response.Close();
            }
        }

        private Reply Answer(HttpListenerRequest request, JToken input)
        {
            var path = request.Url.AbsolutePath;
            var segments = path.Split('/');
            var authorization = request.Headers["Authorization"] ?? "";
            tokens.TryGetValue(authorization.Replace("Bearer ", ""), out var tokenProvider);
            var json = input as JObject;

            if (path == "/auth/login")
                return ViettelLogin(json);
            if (path.StartsWith("/services/einvoiceapplication/api/InvoiceAPI/InvoiceWS/createOrUpdateInvoiceDraft/"))
                return ViettelCreate(request.Headers["Cookie"], segments.Last(), json);
            if (Regex.IsMatch(path, "^/api/invoice/(add_type_2|sign_invoice|check_signed|get_link|get_link_byref)$"))
                return WinAction(authorization, segments.Last(), json);
            if (path.StartsWith("/win/view/"))
            {
                var invoice = Find(Win, Uri.UnescapeDataString(segments.Last()));
                return invoice == null ? new Reply { Status = 404, Json = "Không tìm thấy hóa đơn" } : new Reply { Pdf = RenderPdf(invoice) };
            }
            if (path == "/api/auth/login")
                return MatBaoLogin(json);
            if (Regex.IsMatch(path, "^/api/invoice/(create-invoice|sign-invoice|download-invoice)$"))
                return tokenProvider == MatBao ? MatBaoAction(segments.Last(), input) : MatBaoResult(false, 401, "Token không hợp lệ hoặc đã hết hạn");
            if (path == "/api/v1/sign-in")
                return VietSignIn(json);
            if (path.StartsWith("/api/v1/invoice/"))
                return tokenProvider == Viet ? VietAction(segments[4], segments.Last(), json) : Json(new { result = "failed", message = "Phiên đăng nhập không hợp lệ hoặc đã hết hạn" });
            return new Reply { Status = 404, Json = "Không có " + path };
        }

        #region Viettel
        private Reply ViettelLogin(JObject input)
        {
            if (Str(input, "username") != userName || Str(input, "password") != password)
                return Json(new { title = "Tên đăng nhập hoặc mật khẩu không đúng", status = 401 }, 401);
            return Json(new { access_token = NewToken(Viettel), token_type = "bearer", expires_in = 3600 });
        }

        private Reply ViettelCreate(string cookie, string supplierTaxCode, JObject input)
        {
            var token = Regex.Match(cookie ?? "", "access_token=([^;]*)").Groups[1].Value;
            if (!tokens.TryGetValue(token, out var provider) || provider != Viettel)
                return Json(new { status = 401, error = "Unauthorized", message = "access_token không hợp lệ" }, 401);
            if (supplierTaxCode != taxCode)
                return Json(new { errorCode = "SUPPLIER_TAX_CODE_INVALID", description = "Mã số thuế người bán không đúng: " + supplierTaxCode });
            var series = Str((JObject)input.GetValue("generalInvoiceInfo", StringComparison.OrdinalIgnoreCase), "invoiceSeries");
            var invoice = Store(Viettel, null, input);
            invoice.Number = NextNumber(Viettel);
            invoice.Id = series + invoice.Number.Value.ToString("D7");
            return Json(new { errorCode = (string)null, description = (string)null, result = new { supplierTaxCode, invoiceNo = invoice.Id, transactionID = invoice.LookupCode } });
        }
        #endregion

        #region WIN
        private Reply WinAction(string authorization, string action, JObject input)
        {
            var invRef = Str(input, "invRef");
            if (authorization != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password)))
                return WinResult(action, invRef, null, 401, "Sai tên đăng nhập hoặc mật khẩu");
            var invoice = Find(Win, invRef);
            if (action == "add_type_2")
            {
                if (string.IsNullOrEmpty(invRef) || invoice != null)
                    return WinResult(action, invRef, null, 400, "invRef trống hoặc đã có: " + invRef);
                invoice = Store(Win, invRef, input);
                return WinResult(action, invRef, new
                {
                    oid = invoice.LookupCode, invRef, invSign = Str(input, "invSerial"), invName = Str(input, "invName"), invDate = Str(input, "invDate"),
                    itemTotal = (input["items"] as JArray)?.Count ?? 0, itemError = 0, privateCode = invoice.LookupCode, autoSign = Str(input, "invAutoSign")
                });
            }
            if (invoice == null)
                return WinResult(action, invRef, null, 404, "Không tìm thấy hóa đơn có invRef " + invRef);
            var invcCode = invoice.Number?.ToString("D7");
            switch (action)
            {
                case "sign_invoice":
                    if (invoice.Issued)
                        return WinResult(action, invRef, null, 409, "Hóa đơn đã được ký, số " + invcCode);
                    Issue(invoice);
                    return WinResult(action, invRef, new { invRef, invcCode = invoice.Number.Value.ToString("D7") });
                case "check_signed":
                    return WinResult(action, invRef, new
                    {
                        invRef, invName = Str(invoice.Body, "invName"), invSerial = Str(invoice.Body, "invSerial"),
                        signed = invoice.Issued ? 1 : 0, deleted = 0, invcCode, privateCode = invoice.LookupCode
                    });
                case "get_link":
                    if (!invoice.Issued || Str(input, "invCode") != invcCode)
                        return WinResult(action, invRef, null, 400, "Hóa đơn chưa ký hoặc sai invCode: " + Str(input, "invCode"));
                    return WinResult(action, invRef, new { link = Url + "/win/view/" + invoice.LookupCode });
                default:
                    return WinResult(action, invRef, new { link = Url + "/win/view/" + Uri.EscapeDataString(invRef) });
            }
        }

        private static Reply WinResult(string action, string invRef, object data, int errorCode = 0, string errorMessage = null)
        {
            return Json(new { action, returnDate = DateTime.Now.ToString("s"), isSuccess = errorMessage == null, data, errorMessage, ErrorCode = errorCode, invRef });
        }
        #endregion

        #region Mat Bao
        private Reply MatBaoLogin(JObject input)
        {
            if (Str(input, "MaSoThue") != taxCode || Str(input, "Username") != userName || Str(input, "Password") != password)
                return MatBaoResult(false, 401, "Sai mã số thuế, tên đăng nhập hoặc mật khẩu");
            return MatBaoResult(true, 0, "Đăng nhập thành công", new { accessToken = NewToken(MatBao), expiredDate = DateTime.Now.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ss") });
        }

        private Reply MatBaoAction(string action, JToken input)
        {
            if (action == "create-invoice")
            {
                var list = input as JArray ?? new JArray();
                if (list.Count == 0 || list.Any(x => string.IsNullOrEmpty(Str((JObject)x, "KHHDon"))))
                    return MatBaoResult(false, 400, "Danh sách hóa đơn trống hoặc thiếu ký hiệu (KHHDon)");
                return MatBaoResult(true, 0, null, list.Select(x =>
                {
                    var invoice = Store(MatBao, Guid.NewGuid().ToString(), x, Str((JObject)x, "MaTraCuu"));
                    return new
                    {
                        Success = true,
                        Data = new { khmshDon = 1, khhDon = Str(invoice.Body, "KHHDon"), maTraCuu = invoice.LookupCode, mtChieu = Str(invoice.Body, "MTChieu"), maSoHDon = invoice.Id, nLap = Str(invoice.Body, "NLap") }
                    };
                }).ToList());
            }
            var maSoHDon = Str((JObject)input, "maSoHDon");
            var found = Find(MatBao, maSoHDon);
            if (found == null)
                return MatBaoResult(false, 404, "Không tìm thấy hóa đơn " + maSoHDon);
            if (action == "download-invoice")
                return MatBaoResult(true, 0, null, new { data_PDF_Base64 = Convert.ToBase64String(RenderPdf(found)) });
            if (found.Issued)
                return MatBaoResult(false, 409, "Hóa đơn đã được ký, số " + found.Number);
            Issue(found);
            return MatBaoResult(true, 0, "Ký hóa đơn thành công", new { shDon = found.Number, maTraCuu = found.LookupCode });
        }

        private static Reply MatBaoResult(bool success, int errorCode, string message, object data = null)
        {
            return Json(new { Success = success, Data = data, ErrorCode = errorCode, Message = message });
        }
        #endregion

        #region VietInvoice
        private Reply VietSignIn(JObject input)
        {
            string passwordHash;
            using (var sha256 = SHA256.Create())
                passwordHash = string.Concat(sha256.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
            if (Str(input, "userName") != taxCode || Str(input, "password") != passwordHash)
                return Json(new { result = "failed", message = new[] { "Tài khoản hoặc mật khẩu không đúng" } }, 401);
            return Json(new { result = "succeeded", accessToken = NewToken(Viet), accessTokenExpired = 3600 });
        }

        private Reply VietAction(string action, string id, JObject input)
        {
            switch (action)
            {
                case "create":
                    if (string.IsNullOrEmpty(Str(input, "serial")))
                        return Json(new { result = "failed", message = new[] { "Thiếu ký hiệu hóa đơn (serial)" } });
                    var invoice = Store(Viet, (invoices.Count(x => x.Provider == Viet) + 1).ToString(), input);
                    return Json(new { result = "succeeded", data = new { invoiceId = int.Parse(invoice.Id), invoiceTemplateId = 1, lookupCode = invoice.LookupCode, issueStatus = "draft" } });
                case "issue-invoices-mtt":
                    var errors = new List<object>();
                    var issued = new List<object>();
                    foreach (var invoiceId in input["ids"]?.Values<string>() ?? Enumerable.Empty<string>())
                    {
                        var found = Find(Viet, invoiceId);
                        int.TryParse(invoiceId, out var number);
                        if (found == null || found.Issued)
                            errors.Add(new { invoiceId = number, reason = found == null ? "Không tìm thấy hóa đơn" : "Hóa đơn đã được phát hành, số " + found.Number });
                        else
                        {
                            Issue(found);
                            issued.Add(new { invoiceId = number, no = found.Number, serial = Str(found.Body, "serial") });
                        }
                    }
                    return Json(new { result = "succeeded", successIssueInvoices = issued, errorIssueInvoices = errors });
                default:
                    var exported = Find(Viet, id);
                    return exported == null ? Json(new { result = "failed", message = "Không tìm thấy hóa đơn " + id }) : new Reply { Pdf = RenderPdf(exported) };
            }
        }
        #endregion

        private static Reply Json(object value, int status = 200) => new Reply { Status = status, Json = value };

        private static string Str(JObject input, string name) => (string)input?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private string NewToken(string provider)
        {
            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token, provider);
            return token;
        }

        private StoredInvoice Store(string provider, string id, JToken body, string lookupCode = null)
        {
            var invoice = new StoredInvoice { Provider = provider, Id = id, Body = (JObject)body.DeepClone(), LookupCode = lookupCode ?? Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper() };
            invoices.Add(invoice);
            return invoice;
        }

        private StoredInvoice Find(string provider, string key)
        {
            return invoices.FirstOrDefault(x => x.Provider == provider && key != null && (x.Id == key || x.LookupCode == key));
        }

        private int NextNumber(string provider) => invoices.Where(x => x.Provider == provider).Max(x => x.Number ?? 0) + 1;

        private void Issue(StoredInvoice invoice)
        {
            invoice.Number = NextNumber(invoice.Provider);
            invoice.Issued = true;
        }

        private static byte[] RenderPdf(StoredInvoice invoice)
        {
            var document = new PdfDocument();
            document.Info.Title = "Hóa đơn " + invoice.Id;
            var lines = new List<string>
            {
                "HÓA ĐƠN " + invoice.Provider,
                "Mã hóa đơn: " + invoice.Id + "   Mã tra cứu: " + invoice.LookupCode,
                invoice.Issued ? "Đã phát hành, số " + invoice.Number.Value.ToString("D7") : "Chưa phát hành",
                ""
            };
            lines.AddRange(invoice.Body.Descendants().OfType<JValue>().Where(x => x.Type != JTokenType.Null).Select(x => x.Path + ": " + x));
            var font = new XFont("InvoiceFont", 10);
            XGraphics gfx = null;
            double y = 0;
            foreach (var line in lines)
            {
                if (gfx == null || y > gfx.PageSize.Height - 40)
                {
                    gfx?.Dispose();
                    gfx = XGraphics.FromPdfPage(document.AddPage());
                    y = 40;
                }
                gfx.DrawString(line, font, XBrushes.Black, 40, y);
                y += 14;
            }
            gfx.Dispose();
            using (var stream = new MemoryStream())
            {
                document.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
