namespace ConnectInvoice.Models.Viet
{
    /// <summary>
    /// Nothing in this class computes the totals; the caller fills them. taxRate is a two-character
    /// code, so "10" means 10% and must be parsed. Example with no discount and one rate: unitPrice
    /// 100 and quantity 3 give totalUnitPrice 300; with taxRate "10", taxMoney is 30 and
    /// totalUnitPriceAfterTax is 300 × (100 + 10) / 100 = 330. Amounts keep two decimals, for
    /// instance Math.Round(x, 2), and quantity keeps six. discount stays between 0 and 100. When
    /// Invoice_Viet.type is 3, taxMoney is negative.
    /// </summary>
    public class InvoiceProduct
    {
        /// <summary>
        /// productId has no range rule here, unlike no, which must be a positive integer. Both stay
        /// null until set.
        /// </summary>
        public int? productId { get; set; }

        /// <summary>
        /// Số thứ tự mặt hàng
        /// Kiểm tra tham số là số nguyên và lớn hơn 0
        /// </summary>
        public int? no { get; set; }
        /// <summary>
        /// Kiểm tra tham số là số nguyên
        /// </summary>
        public int? type { get; set; }

        /// <summary>
        /// Tên mặt hàng
        /// Kiểm tra không quá 300 ký tự
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Đơn vị tính
        /// Kiểm tra không quá 50 ký tự
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// Đơn giá
        /// Bắt buộc trừ khi:
        /// It is discount, adjust money per product (3, 4, 5)
        /// Không bắt buộc nếu đây là mặt hàng tặng /chiếu khấu theo %
        /// Kiểm tra tham số là số thực dương (2 số sau dấu phẩy, và là 0 với hàng hóa tặng)
        /// </summary>
        public double? unitPrice { get; set; }

        /// <summary>
        /// Đơn giá sau thuế
        /// </summary>
        public double? unitPriceAfterTax { get; set; }

        /// <summary>
        /// Số lượng
        /// Bắt buộc trừ khi:
        /// “Là chiết khấu theo % / điều chỉnh số tiền thuế từng mặt hàng (3, 4, 5)
        /// “Không bắt buộc nếu đó là mặt hàng tặng/chiết khấu theo %
        /// Kiểm tra tham số là số thực dương 
        /// (6 số sau dấu phẩy và bằng 0 đối với mặt hàng tặng)
        /// </summary>
        public double? quantity { get; set; }

        /// <summary>
        /// Thuế xuất chung cho hóa đơn.
        /// Thuế không xác định: 
        /// Không chịu thuế: 00
        /// Thuế 5%: 05
        /// Thuế 10%: 10
        /// Khác: 99
        /// </summary>
        public string taxRate { get; set; }

        /// <summary>
        /// Tiền thuế cho một mặt hàng
        /// Nếu invoiceType = 3 thì giá trị history taxMoney của mặt hàng này là số âm.
        /// </summary>
        public double? taxMoney { get; set; }


        /// <summary>
        /// Tỉ lệ chiết khấu
        /// Không bắt buộc (Đối với hàng hóa tặng, discount = 0)
        /// Kiểm tra tham số là số thực dương (Bằng 100 hoặc bằng 0 đối với hàng hóa tặng)
        /// </summary>
        public double? discount { get; set; }

        /// <summary>
        /// Số tiền chiết khấu
        /// Không bắt buộc trừ khi đó là chiếu khấu , đồng đồng thời xử lý chiết khấu và hàng tặng.
        /// Chiết khấu theo số tiền upon the sale discount.(Số tiền hàng tặng = số lượng x giá chiết khấu)
        /// Kiểm tra tham số là số thực dương.
        /// </summary>
        public double? discountMoney { get; set; }

        /// <summary>
        /// Tỉ lệ giảm thuế(100%, 50%)
        /// Kiểm tra tham số là số thực dương (2 số sau dấu phẩy)
        /// </summary>
        public double? taxReductionRate { get; set; }

        /// <summary>
        /// Số tiền giảm thuế
        /// Kiểm tra tham số là số thực dương 
        /// (0 đối với mặt hàng không giảm hoặc chiết khẫu thuế, 2 số sau dấu phẩy)
        /// </summary>
        public double? taxReduction { get; set; }

        /// <summary>
        /// Tổng tiền trước thuế.
        /// Nếu hóa đơn chưa chiết khấu và chỉ có một loại thuế suất thì tổng
        /// tiền trước thuế phải được tính là tổng đơn giá * số lượng.
        /// Nếu hóa đơn có chiết khấu hoặc nhiều hơn 1 loại
        /// thuế suất thì tống tiền trước thuế được tính là:
        /// tổng(đơn giá * số lượng – chiết khấu * số lượng)
        /// Kiểm tra diều kiện số thực dương luôn lớn hơn hoặc bằng số 0 (2 số sau dấu phẩy)
        /// </summary>
        public double? totalUnitPrice { get; set; }

        /// <summary>
        /// Tổng tiền sau thuế
        /// Nếu có chiết khấu hoặc có nhiều hơn một loại thuế xuất thì công thức tính: Tổng tiền sau thuế = Tổng tiền trước thuế + tổng tiền thuế
        /// Nếu không có chiết khấu và một loại thuế xuất giá trị của tổng tiền sau thuế được tính là: giá trị tổng * (100 + tỉ lệ thuế xuất)
        /// Kiểm tra điều kiện giá trị số thực dương luôn lớn hơn hoặc bằng số 0 (2 số sau dấu phẩy)
        /// </summary>
        public double? totalUnitPriceAfterTax { get; set; }
    }
}
