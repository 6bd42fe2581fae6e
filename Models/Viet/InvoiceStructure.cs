using System.Collections.Generic;

namespace ConnectInvoice.Models.Viet
{
    /// <summary>
    /// Hóa đơn chứng từ bán hàng
    /// </summary>
    public class Invoice_Viet
    {
        /// <summary>
        /// Số hóa đơn
        /// Tham số bắt buộc với hóa đơn thay thế và hóa đơn thay thế.
        /// Kiểm tra tham số hiển thị số hoá đơn
        /// </summary>
        public string invoiceCode { get; set; }

        /// <summary>
        /// Mã tiền tệ
        /// Tham chiếu
        /// Kiểm tra tham số tối đa ba ký tự
        /// </summary>
        public string currency { get; set; }

        /// <summary>
        /// Tỷ giá nguyên tệ và tiền Việt (đơn vị: VND)
        /// Tham số bắt buộc khi mã tiền tệ khác VND
        /// Kiểm tra tham số là một số nguyên dương
        /// </summary>
        public int? exchangeRate { get; set; }

        /// <summary>
        /// Thời gian tạo hóa đơn
        /// Nếu tham số này là rỗng thì hệ thống sẽ sử dụng thời gian phát hành hóa đơn
        /// Kiểm tra tham số kiểu DATETIME
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// Ký hiệu mẫu số, ký tự đại diện nhóm loại hình hóa đơn
        /// Lấy từ hàm “Tham chiếu”
        /// Kiểm tra tham số tối đa 10 ký tự
        /// </summary>
        public string serial { get; set; }

        /// <summary>
        /// Loại hóa đơn
        /// 1: Hoá đơn gốc
        /// 2: Hoá đơn điều chỉnh tăng
        /// 3: Hoá đơn điều chỉnh giảm
        /// 4: Hoá đơn điều chỉnh thông tin
        /// 5: Hoá đơn thay thế
        /// </summary>
        public int? type { get; set; }

        /// <summary>
        /// Id của hoá đơn gốc bị điều chỉnh hoặc thay thế
        /// </summary>
        public int? originalInvoiceId { get; set; }

        /// <summary>
        /// Mô tả loại hoá đơn điều chỉnh hoặc thay thế
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Thời gian huỷ hóa đơn.
        /// Chuỗi ký tự UTC DateTime
        /// Tham chiếu
        /// Kiểm tra tham số kiểu DateTime (YYYY-MM-DD HH:mm:ss)
        /// </summary>
        public string cancelDate { get; set; }

        /// <summary>
        /// Hóa đơn có nhiều thuế xuất
        /// </summary>
        public bool? multipleTaxRate { get; set; }
        /// <summary>
        /// isPayment, isSent and the other bool? flags have three states, so null is not the same
        /// as false and must be tested with == true. paymentMethod is an int here but a string in
        /// HoaDonBase, so it cannot be copied across directly.
        /// </summary>
        public bool? isPayment { get; set; }
        /// <summary>
        /// exchangeRate is int?, so a fractional HoaDonBase.ExchangeRate (decimal?) needs an
        /// explicit cast or rounding before assignment, and the fraction is lost.
        /// </summary>
        public bool? isSent { get; set; }

        /// <summary>
        /// Hóa đơn giảm thuế GTGT
        /// </summary>
        public bool? isTaxReduction { get; set; }

        /// <summary>
        /// Tên công ty khách hàng 
        /// Tham số bắt buộc
        /// Kiểm tra tham số tối đa 50 ký tự
        /// </summary>
        public string customerCompanyName { get; set; }

        /// <summary>
        /// Tên khách hàng 
        /// Tham số bắt buộc
        /// Kiểm tra tham số tối đa 50 ký tự
        /// </summary>
        public string customerName { get; set; }

        /// <summary>
        /// Mã số thuế / CMND khách hàng
        /// </summary>
        public string customerTaxCode { get; set; }

        /// <summary>
        /// Địa chỉ chi tiết khách hàng
        /// </summary>
        public string customerFullAddress { get; set; }

        /// <summary>
        /// Số điện thoại khách hàng
        /// </summary>
        public string customerPhone { get; set; }

        /// <summary>
        /// Email khách hàng
        /// </summary>
        public string customerEmail { get; set; }

        /// <summary>
        /// Số tài khoản ngân hàng của khách hàng
        /// </summary>
        public string customerBankAccount { get; set; }

        /// <summary>
        /// Tên ngân hàng của khách hàng
        /// </summary>
        public string customerBankName { get; set; }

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
        /// Nothing in this class derives the totals below, so the caller must keep them consistent
        /// with invoiceProduct. Example with one 10% rate and no discount: products totalling 300
        /// give total 300, taxMoney 30 (the sum of the product taxMoney values) and totalAfterTax
        /// 330. discount may not exceed 100. discountType must be 1 or 2 whenever a discount
        /// applies. For type 3 invoices the product taxMoney values are negative, so their sum is
        /// negative too.
        /// </summary>
        public double? taxReduction { get; set; }

        /// <summary>
        /// Tổng tiền trước thuế
        /// + Nếu hóa đơn chưa chiết khấu và chỉ có một thuế suất, sau đó công thức tính:Tổng tiền chưa có thuế = tổng số tiền giá bán x số lượng hàng.
        /// + Hóa đơn có nhiều loại thuế suất hoặc đính kèm dữ liệu chiết khấu, sau đó công thức tính: Tổng tiền = tổng (giá bán x số lượng - chiết khấu x số lượng).
        /// </summary>
        public double? total { get; set; }

        /// <summary>
        /// SUM của tham số: taxMoney trong mảng:invoiceProduct
        /// </summary>
        public double? taxMoney { get; set; }

        /// <summary>
        /// + Hóa đơn chưa chiết khấu và chỉ có một thuế: Công thức: Tổng số tiền bao gồm cả thuế = tổng số tiền chổng chất thuế x (100 + thuế suất)
        /// + Hóa đơn đã chiếu khấu và có nhiều hơn một thuế suất: Công thức: tổng số tiền bao gồm cả thuế = tổng số tiền chưa bao gồm thuế + tổng thuế.
        /// </summary>
        public double? totalAfterTax { get; set; }


        /// <summary>
        /// Kiểu chiết khấu áp dụng cho tổng tiền hàng hóa. Bắt buộc với hóa đơn chiết khấu
        ///   1: Áp dụng trước thuế
        ///   2: Áp dụng sau thuế
        /// </summary>
        public int? discountType { get; set; }

        /// <summary>
        /// Số tiền chiết khấu.
        /// Công thức tính tiền chiết khấu: số lượng x giá chiết khấu
        /// Kiểm tra tham số là số thập phân sử dụng hai số sau dấu phẩy.
        /// </summary>
        public double? discountMoney { get; set; }

        /// <summary>
        /// Tỉ lệ chiết khấu cho toàn bộ hóa đơn.
        /// Bắt buộc khi có chiết khấu hóa đơn.
        /// Kiểm tra tham số là số dương (100 là giá trị tối đa)
        /// </summary>
        public double? discount { get; set; }

        /// <summary>
        /// Số tiền doanh nghiệp phải thanh toán - được viết bằng tiếng Việt (Tiếng Anh nếu không có dấu)
        /// Tham chiếu
        /// Kiểm tra tham số tối đa 200 ký tự
        /// </summary>
        public string totalAfterTaxVnese { get; set; }

        /// <summary>
        /// Phương thức thanh toán
        /// </summary>
        public int? paymentMethod { get; set; }

        /// <summary>
        /// Kiểm tra tham số số thực dương (2 số sau dấu phẩy)
        /// </summary>
        public double? exchangedTotalAfterTax { get; set; }

        /// <summary>
        /// Dữ liệu hàng hóa / Dịch vụ
        /// Không thể định dạng dữ liệu gửi dưới dạng CSV
        /// </summary>
        public List<InvoiceProduct> invoiceProduct { get; set; }

        /// <summary>
        /// Thông tin thêm cấp hóa đơn
        /// Tất cả thông tin thêm đều được gửi thông qua tham số này.
        /// Nếu doanh nghiệp không sử dụng, để là null hoặc xóa tham số.
        /// </summary>
        public List<ExtendField> extend_fields { get; set; }

        /// <summary>
        /// Thông tin bệnh viện trên mẫu 01BYT/BV-01.
        /// Áp dụng riêng trong lĩnh vực y tế.
        /// </summary>
        public HospitalTemplateAdditionData hospitalTemplateAdditionData { get; set; }
        /// <summary>
        /// Thông tin thêm cấp người mua
        /// Khi tạo hóa đơn theo danh sách, nếu tham số này 
        /// được cung cấp vào lần đầu tiên khi tạo hóa đơn thì các
        /// lần sau không cần gửi lên
        /// </summary>
        public List<BuyerInfoExtendField> buyerInfoExtendFields { get; set; }
    }
}
