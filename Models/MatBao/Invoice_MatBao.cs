using System.Collections.Generic;

namespace ConnectInvoice.Models.MatBao
{
    /// <summary>
    /// DVTTe, LoaiHDon and KHHDon are marked required, but every numeric field is nullable and
    /// nothing here enforces them, so a null stays null rather than becoming 0.
    /// </summary>
    public class Invoice_MatBao
    {
        /// <summary>
        /// Không truyền lên (string(7))
        /// </summary>
        public string KHMSHDon { get; set; }
        /// <summary>
        /// Theo cấp hình thức HĐ điện tử (string(8))  - trường bắt buộc
        /// </summary>
        public string KHHDon { get; set; }
        /// <summary>
        /// Không truyền lên (string(100))
        /// </summary>
        public string NLap { get; set; }
        /// <summary>
        /// (int16)- Loại tiền tệ  ----trường bắt buộc
        /// 1: VND, 2: USD, 3: EUR
        /// </summary>
        public int? DVTTe { get; set; }
        /// <summary>
        /// (double(24,8))
        /// </summary>
        public double? TGia { get; set; }
        /// <summary>
        /// (string(100)) – Hình thức thanh toán
        /// </summary>
        public string HTTToan { get; set; }
        /// <summary>
        /// (string(32))       
        /// Hãng liên hệ MatBao để đồng bộ mã tra cứu -------Trường phổ biến
        /// </summary>
        public string MaTraCuu { get; set; }
        /// <summary>
        /// (string(100)) – Mã tra cứu của NNT
        /// </summary>
        public string MTChieu { get; set; }
        /// <summary>
        /// (string(1000)) – Ghi chú
        /// </summary>
        public string GChu { get; set; }
        /// <summary>
        /// (number(2)) – loại hóa đơn thay thế:1 - predefined::: 1:điều chỉnh, 2:thay thế
        /// </summary>
        public int? TCHDon { get; set; }
        /// <summary>
        /// (string(7)) – Mẫu số hóa đơn của hóa đơn bị điều chỉnh
        /// </summary>
        public string MSHDonDCLQuan { get; set; }
        /// <summary>
        /// (string(7)) – Mẫu hóa đơn theo NĐ123 của hóa đơn bị điều chỉnh
        /// </summary>
        public string KHMSHDCLQuan { get; set; }
        /// <summary>
        /// (string(8)) – Ký hiệu hóa đơn theo cấp của hóa đơn bị điều chỉnh
        /// </summary>
        public string KHHDCLQuan { get; set; }
        /// <summary>
        /// (string(100)) – Số hóa đơn của hóa đơn bị điều chỉnh
        /// </summary>
        public string SHDCLQuan { get; set; }
        /// <summary>
        /// (string(100)) – Ngày lập hóa đơn của hóa đơn bị điều chỉnh
        /// </summary>
        public string NLHDCLQuan { get; set; }


        /// <summary>
        /// (string(400)) – Tên người mua hàng ------Trường phổ biến
        /// </summary>
        public string NMua_Ten { get; set; }
        /// <summary>
        /// (string(20)) – Mã số thuế người mua hàng -----------Trường phổ biến
        /// </summary>
        public string NMua_MST { get; set; }
        /// <summary>
        /// (string(400)) – Địa chỉ người mua hàng
        /// </summary>
        public string NMua_DChi { get; set; }
        /// <summary>
        /// (string(400)) – Mã số khách hàng hàng
        /// </summary>
        public string NMua_MKHang { get; set; }
        /// <summary>
        /// (string(400)) – Số điện thoại
        /// </summary>
        public string NMua_SDThoai { get; set; }
        /// <summary>
        /// (string(50)) – Email người mua hàng (cách nhau dấu “;”) ---Trường phổ biến
        /// </summary>
        public string NMua_DCTDTu { get; set; }
        /// <summary>
        /// (string(400)) – Họ tên người mua hàng
        /// </summary>
        public string NMua_HVTNMHang { get; set; }
        /// <summary>
        /// (DSHHDVu)
        /// </summary>
        public List<DSHHDVu> DSHHDVu { get; set; }
        /// <summary>
        /// (DSLPhi)
        /// </summary>
        public List<DSLPhi> DSLPhi { get; set; }
        /// <summary>
        /// (double(38,8)) – Thành tiền chưa có thuế GTGT
        /// </summary>
        public double? TgThTien { get; set; }
        /// <summary>
        /// (double(38,8)) – Tiền thuế GTGT ----Trường phổ biến
        /// </summary>
        public double? TgTThue { get; set; }
        /// <summary>
        /// (double(38,8)) – Tiền chiết khấu thương mại
        /// </summary>
        public double? TTCKTMai { get; set; }
        /// <summary>
        /// (double(38,8)) – Tiền khác-Tổng tiền phí
        /// </summary>
        public double? TGTKhac { get; set; }
        /// <summary>
        /// (double(38,8)) – Tổng tiền số ---Trường phổ biến
        /// </summary>
        public double? TgTTTBSo { get; set; }
        /// <summary>
        /// (string(400)) – Tổng tiền bằng chữ ----Trường phổ biến
        /// </summary>
        public string TgTTTBChu { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong1 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong2 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong3 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong4 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong5 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong6 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong7 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong8 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong9 { get; set; }
        /// <summary>
        /// (string(4000))
        /// </summary>
        public string MoRong10 { get; set; }
        /// <summary>
        /// (int16)- Loại hóa đơn -----------trường bắt buộc
        /// 1:HDGTGT
        /// 2:HD bán hàng
        /// </summary>
        public int? LoaiHDon { get; set; }
        /// <summary>
        /// (int16)- Loại hóa đơn trả hàng: ( khi thay thế-bổ sung)
        /// 0: Điều chỉnh văn bản
        /// 1: Hoàn trả hóa đơn đối với hàng hóa dịch vụ
        /// </summary>
        public int? LoaiTraHang { get; set; }
        /// <summary>
        /// (string(20)) – Số tài khoản ngân hàng của người mua hàng
        /// </summary>
        public string NMua_STKNHang { get; set; }
        /// <summary>
        /// (string(1000)) – Tên ngân hàng của người mua hàng
        /// </summary>
        public string NMua_TNHang { get; set; }
    }
}
