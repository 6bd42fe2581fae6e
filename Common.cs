/*
 * Static helpers for an invoice-connector app, centred on one shared configuration object,
 * _CauHinh, which LoadCauHinh reads from AppSettings.json and the SaveCauHinh overloads write back
 * with the password encrypted by ToEncrypt and ToDecrypt. ToFormatModal recalculates invoice and
 * line totals through ChuanHoa_Product_Number, rounds each amount to the decimal places held in
 * _CauHinh, and spells the final amount in words with ReadNumber. InitInfoBase copies the current
 * connection settings into a new InfoBase, so LoadCauHinh or SaveCauHinh should run before it. The
 * remaining members hash, encode, parse and format strings, append JSON log entries to a daily
 * file, and build timestamped status messages from API results.
 */
using ConnectInvoice.Data;
using ConnectInvoice.Models;
using Newtonsoft.Json;
using ServiceStack;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace ConnectInvoice
{
    /// <summary>
    /// Shared helpers and state for the whole app; every member is static, so _CauHinh is
    /// process-wide.
    /// </summary>
    public static class Common
    {
        public static readonly string AppCode = "ConnectBraterelInvoice";
        /// <summary>
        /// VersionCode is a double, so comparisons against it are floating-point comparisons.
        /// </summary>
        public static readonly double VersionCode = 0.09;
        public static readonly DateTime? VersionDate = null;
        public static readonly string InvoiceService_Viettel = "ViettelInvoice";
        public static readonly string InvoiceService_Win = "WinInvoice";
        public static readonly string InvoiceService_M = "MInvoice";
        public static readonly string InvoiceService_Viet = "VietInvoice";
        public static readonly string InvoiceService_MatBao = "MatBaoInvoice";


        public static readonly string Log_Login = "Đăng nhập";
        public static readonly string Log_GetInfo = "Lấy thông tin ConnectInvoice";
        public static readonly string Log_GetViewPdf = "Hiển thị hóa đơn pdf";
        public static readonly string Log_GetLinkPdf = "Hiển thị hóa đơn pdf";
        public static readonly string Log_GetHoaDon = "Lấy thông tin hóa đơn";
        public static readonly string Log_GetListHoaDon = "Lấy danh sách hóa đơn";
        public static readonly string Log_CreateInvoice = "Xuất hóa đơn";
        public static readonly string Log_EditInvoice = "Sửa hóa đơn";
        public static readonly string Log_DeleteInvoice = "Xóa hóa đơn";
        public static readonly string Log_PhatHanhInvoice = "Phát hành hóa đơn";

        public static readonly string Msg_UrlNotSupport = "Chức năng chưa được hỗ trợ";
        /// <summary>
        /// Result codes; GetMessage switches on the literal values "00" and "-0", not on these
        /// fields, so changing a value here does not change the message mapping.
        /// </summary>
        public static readonly string Code_Success = "00";
        public static readonly string Code_Other = "-0";
        public static readonly string Code_Exception = "-1";
        public static readonly string Code_UrlNotSupport = "-2";
        public static readonly string Code_Fail = "-3";

        /// <summary>
        /// Live configuration read by the rounding and InfoBase helpers. LoadCauHinh replaces this
        /// reference wholesale, so code that kept the old instance will not see reloaded values.
        /// </summary>
        public static CauHinh _CauHinh = new CauHinh();

        /// <summary>
        /// Passphrase for the stored password; changing it means passwords already saved in
        /// AppSettings.json will no longer decrypt to their saved value.
        /// </summary>
        public static string KeyMd5 = "YOUR_ENCRYPTION_KEY";

        /// <summary>
        /// Fills a line's derived amounts from price, quantity, discount percent and VAT rate, with
        /// nulls treated as 0. Example: price 100, quantity 3, Discount 10, VatRate "10" gives 300
        /// gross, DiscountAmount 30, Total 270, VATAmount 27, Amount 297.
        /// </summary>
        public static void ChuanHoa_Product_Number(this ProductBase product)
        {
            var tongTien = (product.ProdPrice ?? 0) * (product.ProdQuantity ?? 0);
            product.DiscountAmount = (tongTien * (product.Discount ?? 0) / 100);

            product.Total = tongTien - product.DiscountAmount;
            // VatRate is a string parsed with the current UI culture; text that does not parse
            // counts as a 0% rate.
            product.VATAmount = (tongTien - product.DiscountAmount) * (StringToDouble(product.VatRate) ?? 0) / 100;
            product.Amount = tongTien - (product.DiscountAmount ?? 0) + (product.VATAmount ?? 0);
        }

        /// <summary>
        /// Mutates and returns the same invoice. It reads Products at the start and at the rounding
        /// loop, so a non-null Products list is expected.
        /// </summary>
        public static CreateInvoice ToFormatModal(this CreateInvoice invoice)
        {
            // When every line shares one VatRate key and that key is null, each line inherits the
            // invoice-level rate. Mixed rates, or a single non-null rate, are left untouched.
            var vatRates = invoice.Products.GroupBy(x => x.VatRate).Select(x => x.Key).ToList();
            if (vatRates.Count() == 1)
            {
                if (vatRates[0] == null)
                    foreach (var item in invoice.Products)
                    {
                        item.VatRate = invoice.VatRate;
                    }
            }

            // Only when Validation is true are the invoice totals rebuilt from the lines.
            // Otherwise the totals already on the invoice are kept and only rounded below.
            if (invoice.Validation == true)
            {
                invoice.VatAmount = 0;
                invoice.Total = 0;
                invoice.Amount = 0;
                if (invoice.Products != null)
                {
                    foreach (var item in invoice.Products)
                    {
                        item.ChuanHoa_Product_Number();

                        invoice.Total += item.Total ?? 0;
                        invoice.VatAmount += item.VATAmount ?? 0;
                        invoice.Amount += item.Amount;
                    }
                }
                var tongChietKhau = 0.0;
                if (invoice.AdjustRatio.HasValue)
                {
                    // Example: Amount 1,000,000 with AdjustRatio 20 gives 1,000,000 × 20 / 100 / 5
                    // = 40,000 subtracted from Amount.
                    tongChietKhau = (invoice.Amount ?? 0) * (invoice.AdjustRatio ?? 0) / 100 / 5;
                }

                invoice.Amount = (invoice.Amount ?? 0) - tongChietKhau;
                // Words are built from the unrounded amount, before the rounding step below.
                invoice.AmountInWords = (invoice.Amount ?? 0).ReadNumber();
            }

            // Decimal places come from _CauHinh. Math.Round accepts only 0 to 15 digits and throws
            // outside that range; by default it rounds a midpoint to the even neighbour.
            invoice.Amount = Math.Round(invoice.Amount ?? 0, _CauHinh.TongTienSauThue);
            invoice.VatAmount = Math.Round(invoice.VatAmount ?? 0, _CauHinh.TienThue);
            invoice.Total = Math.Round(invoice.Total ?? 0, _CauHinh.TongTienTruocThue);
            foreach (var item in invoice.Products)
            {
                item.ProdQuantity = Math.Round(item.ProdQuantity ?? 0, _CauHinh.SoLuong);
                item.ProdPrice = Math.Round(item.ProdPrice ?? 0, _CauHinh.DonGia);
                item.VATAmount = Math.Round(item.VATAmount ?? 0, _CauHinh.TienThue);
                item.Amount = Math.Round(item.Amount, _CauHinh.TongTienSauThue);
                item.Total = Math.Round(item.Total ?? 0, _CauHinh.TongTienTruocThue);
                item.DiscountAmount = Math.Round(item.DiscountAmount ?? 0, _CauHinh.TienChietKhau);
            }

            return invoice;
        }

        /// <summary>
        /// Returns the VAT on quantity × price, rounded to the TienThue decimals. A null, zero or
        /// negative rate yields 0. Example: price 50,000, quantity 2, rate 8 gives 8,000.
        /// </summary>
        public static double TinhTienVat(double? donGia, double? soLuong, double? vat)
        {
            vat = vat > 0 ? vat : 0;
            donGia = donGia ?? 0;
            soLuong = soLuong ?? 0;
            var total = (soLuong * donGia) * vat / 100;
            return Math.Round(total ?? 0, _CauHinh.TienThue);
        }

        /// <summary>
        /// Snapshots the current connection settings into a new InfoBase; later changes to _CauHinh
        /// do not reach objects already created.
        /// </summary>
        public static InfoBase InitInfoBase(string description = null)
        {
            return new InfoBase(description)
            {
                KyHieu = _CauHinh.KyHieu,
                MaSoThue = _CauHinh.MaSoThue,
                Series = _CauHinh.Series,
                Url = _CauHinh.Url,
                UserName = _CauHinh.UserName,
                InvoiceService = _CauHinh.InvoiceService,
            };
        }

        /// <summary>
        /// Appends one entry to a JSON array stored in a file named after today's date
        /// (ddMMyyyy.txt) under LogFiles. The whole file is read and rewritten on each call, and
        /// every exception is swallowed, so a failed write loses that entry silently.
        /// </summary>
        public static void WriteLog(Models.Log.LogFile log)
        {
            try
            {
                //Mở file
                var directoryLog = GetStartupPath() + "/LogFiles";
                var logFile = directoryLog + "/" + DateTime.Now.ToString("ddMMyyyy") + ".txt";

                if (!Directory.Exists(directoryLog))
                {
                    Directory.CreateDirectory(directoryLog);
                }
                if (!System.IO.File.Exists(logFile))
                {
                    // Seeds a new file with an empty JSON array so the deserialisation below
                    // yields a list to add to.
                    System.IO.File.WriteAllText(logFile, "[]");
                }

                // Đọc File
                var txtList = System.IO.File.ReadAllText(logFile);
                var listLog = JsonConvert.DeserializeObject<List<Models.Log.LogFile>>(txtList);

                listLog.Add(log);

                System.IO.File.WriteAllText(logFile, JsonConvert.SerializeObject(listLog));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the application base directory without its trailing backslash. A \bin\Debug
        /// suffix (10 characters) or \bin\x86\Debug suffix (14 characters) is cut off, so debug
        /// builds read settings and logs from the project folder.
        /// </summary>
        public static string GetStartupPath()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory;

            if (path.EndsWith("\\"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            if (path.EndsWith("\\bin\\Debug"))
            {
                path = path.Substring(0, path.Length - 10);
            }
            if (path.EndsWith("\\bin\\x86\\Debug"))
            {
                path = path.Substring(0, path.Length - 14);
            }

            return path;
        }

        /// <summary>
        /// Uppercase hex MD5 of the input, 32 characters. ASCII encoding turns non-ASCII characters
        /// into '?' before hashing, so inputs differing only in such characters hash the same.
        /// </summary>
        public static string ToMD5(this string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Triple DES in ECB mode with PKCS7 padding, keyed by the 16-byte MD5 of the UTF-8
        /// passphrase; returns Base64. A null message fails inside the try and yields an empty
        /// string, but a null passphrase throws before it.
        /// </summary>
        public static string ToEncrypt(this string cryptMessage, string keyMessage)
        {
            byte[] resultArray;
            var objUtf8Encoding = new UTF8Encoding();
            var objMd5CryptoService = new MD5CryptoServiceProvider();
            var key = objMd5CryptoService.ComputeHash(objUtf8Encoding.GetBytes(keyMessage));
            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            try
            {
                var data = objUtf8Encoding.GetBytes(cryptMessage);
                var objTransformData = tdes.CreateEncryptor();
                resultArray = objTransformData.TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                // Clears key material from both providers whether or not the transform succeeded.
                tdes.Clear();
                objMd5CryptoService.Clear();
            }
            return Convert.ToBase64String(resultArray);
        }

        /// <summary>
        /// Reverses ToEncrypt with the same key derivation. Input that is not Base64, or fails to
        /// decrypt, gives an empty string rather than an exception.
        /// </summary>
        public static string ToDecrypt(this string cryptMessage, string keyMessage)
        {
            byte[] resultArray;
            var objUtf8Encoding = new UTF8Encoding();
            var objMd5CryptoService = new MD5CryptoServiceProvider();
            var key = objMd5CryptoService.ComputeHash(objUtf8Encoding.GetBytes(keyMessage));
            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            try
            {
                var data = Convert.FromBase64String(cryptMessage);
                var objTransformData = tdes.CreateDecryptor();
                resultArray = objTransformData.TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                tdes.Clear();
                objMd5CryptoService.Clear();
            }
            return objUtf8Encoding.GetString(resultArray);
        }

        /// <summary>
        /// Lowercase hex SHA-256 of the UTF-8 bytes, 64 characters; unlike ToMD5 it keeps non-ASCII
        /// characters.
        /// </summary>
        public static string ToSha256(string input)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = sha256.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                foreach (byte b in hashBytes)
                    sb.Append(b.ToString("x2"));

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns null instead of throwing, for example when the input is null.
        /// </summary>
        public static string Base64Encode(this string plainText)
        {
            try
            {
                var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(plainTextBytes);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for null input or text that is not valid Base64.
        /// </summary>
        public static string Base64Decode(this string base64EncodedData)
        {
            try
            {
                var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Spells a whole amount in Vietnamese words ending in "đồng". Digits are read in groups of
        /// three with the names in block, so four group names cover values below 10^12; for those
        /// values the sign and fractional part are dropped. Example: 1005 gives "Một nghìn không
        /// trăm lẻ năm đồng".
        /// </summary>
        public static string ReadNumber(this double num)
        {
            string res = "";
            var ch = new[] { " không", " một", " hai", " ba", " bốn", " năm", " sáu", " bảy", " tám", " chín" };
            var money = Math.Floor(Math.Abs(num));
            if (Math.Floor(num / Math.Pow(10, 12)) > 0)
                money = num % Math.Pow(10, 12);
            // Only an exact zero produces the word for zero, giving "Không đồng".
            if (num == 0)
                res = ch[0];
            while (money > 0)
            {
                var block = new[] { "", " nghìn", " triệu", " tỷ" };
                int giai = 0;
                while (money > 0)
                {
                    // Peels off the lowest three digits; money keeps the higher digits for the
                    // next pass and giai selects the group name.
                    var number = (int)(money % 1000);
                    money = Math.Floor(money / 1000);
                    var str = string.Empty;
                    if (number > 0)
                    {
                        var donvi = number % 10;
                        number = number / 10;
                        var chuc = number % 10;
                        number = number / 10;
                        var tram = number % 10;
                        number = number / 10;
                        // The hundreds word is spoken even when it is zero if a higher group
                        // follows, so 1005 reads "không trăm" in its lower group.
                        if (money >= 1 || tram != 0)
                            str += ch[tram] + " trăm";
                        if (chuc != 0 || donvi != 0)
                        {
                            // A group with a higher group before it, or non-zero hundreds or tens,
                            // uses the tens forms: "lẻ" for a zero tens digit, "mười" for one ten,
                            // otherwise digit plus "mươi".
                            if (money >= 1 || tram != 0 || chuc != 0)
                            {
                                if (chuc == 0) str += " lẻ";
                                else if (chuc == 1) str += " mười";
                                else str += ch[chuc] + " mươi";
                                // Units exceptions: 4 reads "tư" except after "mười"; 5 reads
                                // "lăm" after any non-zero tens; 1 reads "mốt" after tens of two
                                // or more.
                                if (donvi == 4) if (chuc == 1) str += ch[donvi]; else str += " tư";
                                else if (donvi == 5) str += chuc == 0 ? ch[donvi] : " lăm";
                                else if (donvi == 1) if (chuc == 0 || chuc == 1) str += ch[donvi]; else str += " mốt";
                                else if (donvi != 0) str += ch[donvi];
                            }
                            else str += ch[donvi];
                        }
                        str += block[giai];
                        res = str + res;
                    }
                    giai++;
                }
                num = Math.Floor((num / Math.Pow(10, 12)));
            }
            // Trims the leading space that every word carries and capitalises the first letter.
            res = (res.Trim() + " đồng").Trim();
            if (!String.IsNullOrWhiteSpace(res))
            {
                res = res.Substring(0, 1).ToUpper() + res.Substring(1);
            }

            return res;
        }

        /// <summary>
        /// Exact parse with the vi-VN culture, "dd/MM/yyyy" by default; any mismatch or null
        /// returns null instead of throwing.
        /// </summary>
        public static DateTime? ToDatetime(this string str, string format = "dd/MM/yyyy")
        {
            DateTime date;
            if (DateTime.TryParseExact(str, format, new CultureInfo("vi-VN"), DateTimeStyles.None, out date))
            {
                return date;
            }
            else
            {
                return null;
            }
        }

        public static string ToUtcIso8601String(this DateTime dateTime)
        {
            // A DateTime of unspecified kind is treated as local time by ToUniversalTime, and the
            // trailing Z is a literal character.
            return dateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss'Z'");
        }

        /// <summary>
        /// All three parsers use the current UI culture rather than the current culture, so
        /// separators follow the UI language; NumberStyles.Number accepts thousands separators, a
        /// sign and a decimal point. Null or unparsable text returns null.
        /// </summary>
        public static decimal? StringToDecimal(this string str)
        {
            decimal result = 0;
            if (Decimal.TryParse(str, NumberStyles.Number, Thread.CurrentThread.CurrentUICulture, out result))
            {
                return result;
            }
            else
                return null;
        }

        public static double? StringToDouble(this string str)
        {
            double result = 0;
            if (Double.TryParse(str, NumberStyles.Number, Thread.CurrentThread.CurrentUICulture, out result))
            {
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Int32.TryParse with NumberStyles.Number accepts "5.00" as 5 but rejects "5.5".
        /// </summary>
        public static int? StringToInt(this string str)
        {
            int result = 0;
            if (Int32.TryParse(str, NumberStyles.Number, Thread.CurrentThread.CurrentUICulture, out result))
            {
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The default pattern shows group separators, at most two decimals, and "0" for zero; a
        /// null value formats as an empty string.
        /// </summary>
        public static string ToFormat(this double? d, string format = "{0:#,0.##;;0}")
        {
            return string.Format(Thread.CurrentThread.CurrentUICulture, format, d);
        }

        public static string ToFormat(this DateTime d)
        {
            return string.Format(Thread.CurrentThread.CurrentUICulture, "{0:dd/MM/yyyy}", d);
        }

        /// <summary>
        /// Hiển thị message từ api
        /// </summary>
        public static string GetMessageByResult(this ConnectInvoice.Models.ResultViewModel<ConnectInvoice.Models.ResultInvoiceViewModel> result, string action)
        {
            // Builds "dd/MM/yy HH:mm:ss - action - status"; a null result gives a null code and
            // therefore the failure text.
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + GetMessage(result?.Code, result?.Message);
        }

        /// <summary>
        /// Hiển thị message api trả ra
        /// </summary>
        public static string GetMessageByResult(this ServiceStack.HttpResult result, string action)
        {
            // Success depends only on HTTP 200; any other status, or a null result, reports
            // failure followed by the response text.
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + (result?.StatusCode == System.Net.HttpStatusCode.OK ? "Thành công" : "Thất bại." + result?.Response?.ToString());
        }

        /// <summary>
        /// Hiển thị message từ api
        /// </summary>
        public static string GetMessageByResult(this ConnectInvoice.Models.ResultListViewModel<ConnectInvoice.Data.HoaDonBase> result, string action)
        {
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + GetMessage(result?.Code, result?.Message);
        }

        /// <summary>
        /// Hiển thị message từ api
        /// </summary>
        public static string GetMessageByResult(this ConnectInvoice.Models.ResultViewModel<ConnectInvoice.Data.HoaDonBase> result, string action)
        {
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + GetMessage(result?.Code, result?.Message);
        }

        /// <summary>
        /// Hiển thị message từ api
        /// </summary>
        public static string GetMessageByResult(this ConnectInvoice.Models.ResultViewModel<ConnectInvoice.Data.InfoBase> result, string action)
        {
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + GetMessage(result?.Code, result?.Message);
        }

        /// <summary>
        /// Hiển thị message từ api
        /// </summary>
        public static string GetMessageByResult(this ConnectInvoice.Models.ResultLoginViewModel result, string action)
        {
            return DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - " + action + " - " + GetMessage(result?.Code, result?.Message);
        }

        /// <summary>
        /// Maps "00" to the success text and "-0" to a fixed placeholder; every other code,
        /// including null, becomes the failure text followed by the API message.
        /// </summary>
        private static string GetMessage(string code, string message)
        {
            string mess = String.Empty;
            switch (code)
            {
                case "00":
                    mess = "Thành công";
                    break;

                case "-0":
                    mess = ".....";
                    break;

                default:
                    mess = "Thất bại " + message;
                    break;
            }

            return mess;
        }

        /// <summary>
        /// Clears the token and expiry on the live configuration before saving, so they are never
        /// written to disk and are also lost in memory. The JSON round-trip makes a separate copy,
        /// so encrypting the password does not alter the live object. AppSettings.json is
        /// overwritten.
        /// </summary>
        public static void SaveCauHinh()
        {
            _CauHinh.Token = string.Empty;
            _CauHinh.ExpiresIn = 0;
            var objectCopy = JsonConvert.DeserializeObject<CauHinh>(JsonConvert.SerializeObject(_CauHinh));
            objectCopy.Password = objectCopy.Password.ToEncrypt(KeyMd5);

            var appsettingText = JsonConvert.SerializeObject(objectCopy);
            File.WriteAllText(System.IO.Path.Combine(GetStartupPath(), @"AppSettings.json"), appsettingText);
        }

        /// <summary>
        /// Throws if AppSettings.json is missing or unreadable. A password that fails to decrypt
        /// becomes an empty string, and the loaded object then replaces _CauHinh.
        /// </summary>
        public static void LoadCauHinh()
        {
            var appsettingText = File.ReadAllText(System.IO.Path.Combine(GetStartupPath(), @"AppSettings.json"));
            var appSettings = JsonConvert.DeserializeObject<CauHinh>(appsettingText);

            appSettings.Password = appSettings.Password.ToDecrypt(KeyMd5);
            _CauHinh = appSettings;
        }

        /// <summary>
        /// Overwrites connection and rounding settings, then persists them. The six integer
        /// arguments become the decimal places used by ToFormatModal and TinhTienVat, so each must
        /// lie between 0 and 15.
        /// </summary>
        public static void SaveCauHinh(string url, string username, string password, string maSoThue, string kyHieu
            , bool isToken
            , string templateCode
            ,int soLuong
            ,int donGia
            , int tienThue
            ,int tongTienTruocThue
            ,int tongTienSauThue
            ,int tienChietKhau)
        {
            _CauHinh.Url = url;
            _CauHinh.UserName = username;
            _CauHinh.Password = password;
            _CauHinh.MaSoThue = maSoThue;
            _CauHinh.KyHieu = kyHieu;
            _CauHinh.IsToken = isToken;
            _CauHinh.TemplateCode = templateCode;

            _CauHinh.SoLuong = soLuong;
            _CauHinh.DonGia = donGia;
            _CauHinh.TienThue = tienThue;
            _CauHinh.TongTienTruocThue = tongTienTruocThue;
            _CauHinh.TongTienSauThue = tongTienSauThue;
            _CauHinh.TienChietKhau = tienChietKhau;

            SaveCauHinh();
        }

        /// <summary>
        /// Switches the active invoice service and persists immediately, which also clears the
        /// stored token.
        /// </summary>
        public static void SaveCauHinh(string invoiceService)
        {
            _CauHinh.InvoiceService = invoiceService;
            SaveCauHinh();
        }
    }

}
