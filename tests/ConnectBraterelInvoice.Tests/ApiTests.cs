/*
 * Checks the running program through its HTTP API and its settings file, using the client of the
 * shared AppFixture. The classes in collection App share one window, API and stored configuration,
 * and tests do not run in parallel. Each test therefore first saves the settings it reads back
 * rather than relying on another test's.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ConnectInvoice.Tests
{
    [Collection("App")]
    public class ApiTests
    {
        private readonly HttpClient client;

        public ApiTests(AppFixture app)
        {
            client = app.Client;
        }

        [Fact]
        public async Task GetInfo_answers_the_configured_InfoBase()
        {
            // The provider is saved through its own overload and the account and rounding values
            // through the other; get-info reports both.
            Common.SaveCauHinh(Common.InvoiceService_MatBao);
            Common.SaveCauHinh("https://hoadon.example", "user01", "secret", "0101234567", "C25TAA", false, "1/001", 2, 2, 0, 0, 0, 0);

            var info = JObject.Parse(await client.GetStringAsync("hoa-don/get-info"));

            Assert.Equal(Common.Code_Success, (string)info["Code"]);
            Assert.Equal("MatBaoInvoice", (string)info["Data"]["InvoiceService"]);
            Assert.Equal("0101234567", (string)info["Data"]["MaSoThue"]);
            Assert.Equal("C25TAA", (string)info["Data"]["KyHieu"]);
            Assert.Equal("user01", (string)info["Data"]["UserName"]);
        }

        [Fact]
        public async Task Test_answers_the_chosen_provider()
        {
            Common.SaveCauHinh(Common.InvoiceService_Win);

            // The empty JSON body is enough here; only the reply message, which names the saved
            // provider, is checked.
            var response = await client.PostAsync("test", new StringContent("{}", Encoding.UTF8, "application/json"));
            var result = JObject.Parse(await response.Content.ReadAsStringAsync());

            Assert.Equal("Thành công. Win: WinInvoice", (string)result["Message"]);
        }

        [Fact]
        public void Saved_settings_come_back_after_LoadCauHinh_without_the_password_in_clear()
        {
            Common.SaveCauHinh(Common.InvoiceService_Viet);
            Common.SaveCauHinh("https://api.example", "nguoidung", "MatKhau@123", "0312345678", "1C25MYY", true, "2/002", 3, 1, 2, 0, 1, 2);
            // Clearing the in-memory settings means the values below must come back through
            // LoadCauHinh, not from what SaveCauHinh left in memory.
            Common._CauHinh = new CauHinh();

            Common.LoadCauHinh();

            var cauHinh = Common._CauHinh;
            Assert.Equal(
                new object[] { "VietInvoice", "https://api.example", "nguoidung", "MatKhau@123", "0312345678", "1C25MYY", true, "2/002", 3, 1, 2, 0, 1, 2 },
                new object[] { cauHinh.InvoiceService, cauHinh.Url, cauHinh.UserName, cauHinh.Password, cauHinh.MaSoThue, cauHinh.KyHieu, cauHinh.IsToken, cauHinh.TemplateCode,
                    cauHinh.SoLuong, cauHinh.DonGia, cauHinh.TienThue, cauHinh.TongTienTruocThue, cauHinh.TongTienSauThue, cauHinh.TienChietKhau });
            // The password came back intact above, yet it must not appear verbatim in the settings
            // file.
            var file = File.ReadAllText(Path.Combine(Common.GetStartupPath(), "AppSettings.json"));
            Assert.DoesNotContain("MatKhau@123", file);
        }

        [Theory]
        [InlineData("http://localhost:4200", true)]
        [InlineData("http://evil.example", false)]
        public async Task Cors_preflight_is_allowed_only_for_whitelisted_origins(string origin, bool allowed)
        {
            var request = new HttpRequestMessage(HttpMethod.Options, "hoa-don/add");
            request.Headers.Add("Origin", origin);
            request.Headers.Add("Access-Control-Request-Method", "POST");

            var response = await client.SendAsync(request);

            // Both origins get a successful preflight. They differ only in the allow-origin
            // header, which is absent for the other origin, so TryGetValues leaves null.
            Assert.True(response.IsSuccessStatusCode);
            response.Headers.TryGetValues("Access-Control-Allow-Origin", out var allowOrigin);
            Assert.Equal(allowed ? new[] { origin } : null, allowOrigin?.ToArray());
            if (allowed)
                Assert.Contains("POST", response.Headers.GetValues("Access-Control-Allow-Methods").Single());
        }
    }
}
