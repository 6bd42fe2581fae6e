/*
 * Drives the invoice HTTP API end to end against the ProviderServer held by the shared app
 * fixture, once for each provider the settings can select. Each test first calls Use to save the
 * provider choice and its settings, then calls the API through the fixture's HttpClient. It then
 * checks both the JSON reply and what the ProviderServer recorded in its Invoices list. Several
 * tests call Common.LoadCauHinh between creating and using an invoice, so the later step has to
 * work from reloaded settings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf.IO;
using ProviderStub;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ConnectInvoice.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which matters here because Use
    /// changes settings that every test shares.
    /// </summary>
    [Collection("App")]
    public class InvoiceJobTests
    {
        private readonly HttpClient client;
        private readonly ProviderServer stub;

        /// <summary>
        /// xUnit supplies the AppFixture, so the client and the ProviderServer are the same objects
        /// in every test of the collection.
        /// </summary>
        public InvoiceJobTests(AppFixture app)
        {
            client = app.Client;
            stub = app.Stub;
        }

        /// <summary>
        /// Chooses the provider and points the settings at the stand-in server, as the window saves them.
        /// </summary>
        private void Use(string invoiceService, string password = AppFixture.Password)
        {
            Common.SaveCauHinh(invoiceService);
            // This runs after the provider is chosen, so the second save applies to the provider
            // just picked.
            Common.SaveCauHinh(stub.Url, AppFixture.UserName, password, AppFixture.TaxCode, "C25TAA", false, "1/001", 2, 2, 0, 0, 0, 0);
        }

        /// <summary>
        /// The body is parsed as JSON whatever the HTTP status is, so error replies such as the 401
        /// case are read from their Code and Message fields.
        /// </summary>
        private async Task<JObject> Send(HttpMethod method, string url, object body)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var response = await client.SendAsync(request);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        private Task<JObject> Create()
        {
            // One line of 2 × 100000 with Discount 10 gives 180000, and VAT 10 gives 18000 tax, so
            // the total is 198000; the amounts asserted below come from this.
            return Send(HttpMethod.Post, "hoa-don/add", new
            {
                Buyer = "Nguyễn Văn An", CusName = "Công ty TNHH Hoa Sen", CusTaxCode = "0312345678", CusAddress = "12 Lê Lợi, Quận 1",
                PaymentMethod = "TM", ArisingDate = "10/12/2026", VatRate = "10",
                Products = new[] { new { ProdName = "Phòng đơn", ProdUnit = "Đêm", ProdQuantity = 2, ProdPrice = 100000, Discount = 10, VatRate = "10" } }
            });
        }

        private async Task<string> CreateId() => (string)(await Create())["Data"]["InvoiceId"];

        private Task<JObject> Issue(string id) => Send(HttpMethod.Post, "hoa-don/phat-hanh", new { IdHoaDonDienTu = id });

        /// <summary>
        /// Only the Info.Title metadata is read, and Import mode is enough to open the document for
        /// that.
        /// </summary>
        private static string PdfTitle(byte[] pdf) => PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import).Info.Title;

        [Theory]
        [InlineData("ViettelInvoice", "itemInfo[0].taxAmount", 18000, null)]
        [InlineData("WinInvoice", "invTotalAmount", 198000, null)]
        [InlineData("MatBaoInvoice", "tgTTTBSo", 198000, "tgTTTBChu")]
        [InlineData("VietInvoice", "totalAfterTax", 198000, "totalAfterTaxVnese")]
        public async Task Create_sends_the_computed_invoice_to_the_provider(string invoiceService, string amountPath, double amount, string wordsPath)
        {
            Use(invoiceService);

            var result = await Create();

            // The last recorded invoice is taken as the one this call sent, which depends on the
            // tests running one at a time.
            var received = stub.Invoices.Last();
            Assert.Equal(Common.Code_Success, (string)result["Code"]);
            // This is a substring check, so the returned InvoiceId only has to contain the id the
            // provider recorded.
            Assert.Contains(received.Id, (string)result["Data"]["InvoiceId"]);
            Assert.Equal(amount, (double)received.Body.SelectToken(amountPath));
            // Only some providers take the amount in words, and for them it must be the written
            // form of 198000.
            if (wordsPath != null)
                Assert.Equal("Một trăm chín mươi tám nghìn đồng", (string)received.Body.SelectToken(wordsPath));
        }

        [Fact]
        public async Task Create_writes_its_entry_in_LogFiles()
        {
            Use(Common.InvoiceService_Viet);

            await Create();

            // The log file is named after today's local date as day, month and four-digit year
            // with no separators. It holds a JSON array, and its last element is the entry just
            // written.
            var logFile = Path.Combine(Common.GetStartupPath(), "LogFiles", DateTime.Now.ToString("ddMMyyyy") + ".txt");
            var log = JArray.Parse(File.ReadAllText(logFile)).Last;
            Assert.Equal(Common.Log_CreateInvoice, (string)log["Action"]);
            Assert.Equal("VietInvoice", (string)log["InvoiceService"]);
            Assert.True((bool)log["IsSuccess"]);
            Assert.Equal("/api/v1/invoice/create", (string)log["Response"]["Url"]);
        }

        [Theory]
        [InlineData("WinInvoice", "Sai tên đăng nhập hoặc mật khẩu")]
        [InlineData("MatBaoInvoice", "Token không hợp lệ hoặc đã hết hạn")]
        public async Task Create_with_a_wrong_password_fails_with_the_provider_message(string invoiceService, string message)
        {
            Use(invoiceService);
            // A create with the right password runs first, so the failing call comes after a
            // successful one with the same provider.
            await Create();
            Use(invoiceService, "sai-mat-khau");

            var result = await Create();

            Assert.Equal("401", (string)result["Code"]);
            Assert.Equal(message, (string)result["Message"]);
        }

        [Theory]
        [InlineData("WinInvoice")]
        [InlineData("MatBaoInvoice")]
        [InlineData("VietInvoice")]
        public async Task PhatHanh_issues_the_invoice_also_after_a_restart(string invoiceService)
        {
            Use(invoiceService);
            var id = await CreateId();
            // Reloading the settings here is what makes this the after-a-restart case, so issuing
            // has to work from the reloaded settings.
            Common.LoadCauHinh();

            var result = await Issue(id);

            Assert.Equal(Common.Code_Success, (string)result["Code"]);
            Assert.True(stub.Invoices.Last().Issued);
        }

        [Fact]
        public async Task PhatHanh_of_an_unknown_invoice_fails_with_the_provider_reason()
        {
            Use(Common.InvoiceService_Viet);

            var result = await Issue("999");

            Assert.NotEqual(Common.Code_Success, (string)result["Code"]);
            // The provider's reason is prefixed with the requested id and a colon.
            Assert.Equal("999: Không tìm thấy hóa đơn", (string)result["Message"]);
        }

        [Fact]
        public async Task PhatHanh_with_Viettel_is_not_supported()
        {
            Use(Common.InvoiceService_Viettel);

            var result = await Issue(await CreateId());

            // The invoice is created first, so the refusal comes from issuing with this provider
            // and not from an unknown id.
            Assert.Equal(Common.Code_UrlNotSupport, (string)result["Code"]);
            Assert.Equal(Common.Msg_UrlNotSupport, (string)result["Message"]);
        }

        [Theory]
        [InlineData("MatBaoInvoice")]
        [InlineData("VietInvoice")]
        public async Task GetViewPdf_answers_the_invoice_as_a_pdf_also_after_a_restart(string invoiceService)
        {
            Use(invoiceService);
            var id = await CreateId();
            Common.LoadCauHinh();

            // The id is escaped because it is placed in a path segment.
            var response = await client.GetAsync("hoa-don/get-view-pdf/" + Uri.EscapeDataString(id));

            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("Hóa đơn " + stub.Invoices.Last().Id, PdfTitle(await response.Content.ReadAsByteArrayAsync()));
        }

        [Fact]
        public async Task GetLinkPdf_with_Win_links_the_draft_by_ref_then_the_signed_invoice()
        {
            Use(Common.InvoiceService_Win);
            var id = await CreateId();

            var draftLink = (string)(await Send(HttpMethod.Get, "hoa-don/get-link-pdf/" + id, null))["Data"]["Link"];
            await Issue(id);
            var signedLink = (string)(await Send(HttpMethod.Get, "hoa-don/get-link-pdf/" + id, null))["Data"]["Link"];

            // Before issuing, the link ends with the invoice id. After issuing, it ends with the
            // LookupCode the provider assigned.
            Assert.EndsWith("/" + id, draftLink);
            Assert.EndsWith("/" + stub.Invoices.Last().LookupCode, signedLink);
            Assert.Equal("Hóa đơn " + id, PdfTitle(await client.GetByteArrayAsync(signedLink)));
        }
    }
}
