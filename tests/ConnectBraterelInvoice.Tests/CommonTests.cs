/*
 * Tests the invoice arithmetic of ToFormatModal: line discount, VAT, totals, the adjust ratio and
 * rounding to the digit counts in Common._CauHinh. It also tests the Vietnamese reading of amounts
 * by ReadNumber and the expiry check on CauHinh tokens. xUnit builds the class anew for each test,
 * so the constructor resets the shared configuration before every one.
 */
using ConnectInvoice.Data;
using System;
using System.Collections.Generic;
using Xunit;

namespace ConnectInvoice.Tests
{
    [Collection("App")]
    public class CommonTests
    {
        public CommonTests()
        {
            // Quantity and price round to two digits; the other rounding settings keep CauHinh's
            // defaults.
            Common._CauHinh = new CauHinh { SoLuong = 2, DonGia = 2 };
        }

        private static CreateInvoice Invoice(params ProductBase[] products)
        {
            return new CreateInvoice { VatRate = "8", Products = new List<ProductBase>(products) };
        }

        [Fact]
        public void ToFormatModal_computes_line_discount_vat_and_invoice_totals_in_words()
        {
            // Line one: 100000 × 2 = 200000, and the 10% discount of 20000 leaves 180000, with 10%
            // VAT of 18000 and an amount of 198000. Line two adds 50000 + 5000, giving 230000 +
            // 23000 = 253000.
            var invoice = Invoice(
                new ProductBase { ProdPrice = 100000, ProdQuantity = 2, Discount = 10, VatRate = "10" },
                new ProductBase { ProdPrice = 50000, ProdQuantity = 1, VatRate = "10" }).ToFormatModal();

            var line = invoice.Products[0];
            Assert.Equal(new double?[] { 20000, 180000, 18000 }, new[] { line.DiscountAmount, line.Total, line.VATAmount });
            Assert.Equal(198000, line.Amount);
            Assert.Equal(new double?[] { 230000, 23000, 253000 }, new[] { invoice.Total, invoice.VatAmount, invoice.Amount });
            Assert.Equal("Hai trăm năm mươi ba nghìn đồng", invoice.AmountInWords);
        }

        [Fact]
        public void ToFormatModal_gives_the_invoice_VatRate_only_when_no_line_has_one()
        {
            // Without line rates both lines take 8% of 1000 + 1000, which is 160. In the mixed
            // invoice only the first line carries VAT (10% of 1000), and the second keeps a null
            // rate.
            var withoutRates = Invoice(new ProductBase { ProdPrice = 1000, ProdQuantity = 1 }, new ProductBase { ProdPrice = 500, ProdQuantity = 2 }).ToFormatModal();
            var mixed = Invoice(new ProductBase { ProdPrice = 1000, ProdQuantity = 1, VatRate = "10" }, new ProductBase { ProdPrice = 500, ProdQuantity = 2 }).ToFormatModal();

            Assert.All(withoutRates.Products, x => Assert.Equal("8", x.VatRate));
            Assert.Equal(160, withoutRates.VatAmount);
            Assert.Null(mixed.Products[1].VatRate);
            Assert.Equal(100, mixed.VatAmount);
        }

        [Fact]
        public void ToFormatModal_takes_a_fifth_of_AdjustRatio_percent_off_the_amount()
        {
            var invoice = Invoice(new ProductBase { ProdPrice = 100000, ProdQuantity = 1, VatRate = "10" });
            // A fifth of 20 is 4%, taken from the 110000 amount after VAT: 4400 off leaves 105600.
            invoice.AdjustRatio = 20;

            invoice.ToFormatModal();

            Assert.Equal(110000 - 4400, invoice.Amount);
            Assert.Equal("Một trăm lẻ năm nghìn sáu trăm đồng", invoice.AmountInWords);
        }

        [Fact]
        public void ToFormatModal_without_validation_keeps_the_given_totals_and_only_rounds_them()
        {
            var invoice = Invoice(new ProductBase { ProdPrice = 100000, ProdQuantity = 1, VatRate = "10", Amount = 7 });
            // With validation off, the lines are not recomputed (the line amount stays 7), and the
            // given totals are only rounded to whole numbers under the constructor's settings.
            invoice.Validation = false;
            invoice.Total = 1000.4;
            invoice.VatAmount = 80.6;
            invoice.Amount = 1081;

            invoice.ToFormatModal();

            Assert.Equal(new double?[] { 1000, 81, 1081 }, new[] { invoice.Total, invoice.VatAmount, invoice.Amount });
            Assert.Null(invoice.AmountInWords);
            Assert.Equal(7, invoice.Products[0].Amount);
        }

        [Fact]
        public void ToFormatModal_rounds_each_figure_to_its_configured_digits()
        {
            // The expected discount 12.3504 is 1% of 1.2345 × 1000.44 = 1235.04318, the unrounded
            // quantity and price, cut to four digits. 1235.04318 − 12.3504 gives the total
            // 1222.693, and its 10% VAT of 122.27 rounds to 122.
            Common._CauHinh = new CauHinh { SoLuong = 2, DonGia = 1, TienThue = 0, TongTienTruocThue = 3, TongTienSauThue = 2, TienChietKhau = 4 };
            var invoice = Invoice(new ProductBase { ProdPrice = 1000.44, ProdQuantity = 1.2345, Discount = 1, VatRate = "10" }).ToFormatModal();

            var line = invoice.Products[0];
            Assert.Equal(new double?[] { 1.23, 1000.4, 12.3504, 1222.693, 122 }, new[] { line.ProdQuantity, line.ProdPrice, line.DiscountAmount, line.Total, line.VATAmount });
            Assert.Equal(1344.96, line.Amount);
            Assert.Equal(new double?[] { 1222.693, 122, 1344.96 }, new[] { invoice.Total, invoice.VatAmount, invoice.Amount });
        }

        /// <summary>
        /// The cases cover the special readings: lẻ for an empty tens place, mốt and lăm for a
        /// final one or five, tư for four, and không trăm for an empty hundreds place inside a
        /// larger group.
        /// </summary>
        [Theory]
        [InlineData(0, "Không đồng")]
        [InlineData(21, "Hai mươi mốt đồng")]
        [InlineData(25, "Hai mươi lăm đồng")]
        [InlineData(105, "Một trăm lẻ năm đồng")]
        [InlineData(115, "Một trăm mười lăm đồng")]
        [InlineData(2005, "Hai nghìn không trăm lẻ năm đồng")]
        [InlineData(1000000, "Một triệu đồng")]
        [InlineData(1234567, "Một triệu hai trăm ba mươi tư nghìn năm trăm sáu mươi bảy đồng")]
        public void ReadNumber_reads_amounts_in_Vietnamese(double amount, string words)
        {
            Assert.Equal(words, amount.ReadNumber());
        }

        /// <summary>
        /// With 3600 s a fresh token passes, but at 3595 s only 5 s remain, inside the last 10, so
        /// it fails. A zero lifetime or an age past 3600 fails too.
        /// </summary>
        [Theory]
        [InlineData(0, 0, false)]
        [InlineData(3600, 0, true)]
        [InlineData(3600, 3595, false)]
        [InlineData(3600, 7200, false)]
        public void CheckIsValidToken_allows_a_token_until_ten_seconds_before_it_expires(int expiresIn, int ageSeconds, bool valid)
        {
            var cauHinh = new CauHinh { ExpiresIn = expiresIn, TokenDatetime = DateTime.Now.AddSeconds(-ageSeconds) };

            Assert.Equal(valid, cauHinh.CheckIsValidToken());
        }
    }
}
