namespace ConnectInvoice.Models.MatBao
{
    /// <summary>
    /// One line in an invoice's DSHHDVu list. Every numeric field is nullable, so an unset
    /// quantity, price or amount stays null and is distinct from an explicit zero.
    /// </summary>
    public class DSHHDVu
    {
        /// <summary>
        /// (int) – loại hàng hóa:
        /// 0: mô tả, 1: Hàng hóa, Dịch vụ, 2: Khuyến mại, 3: Chiết khấu, 4: Ghi chú.
        /// Nếu không truyền, hoặc trường tính chất (TChat) có giá trị là 4 thì mặc định là loại mô tả (LoaiHDon = 0)
        /// </summary>
        public int? LoaiHDon { get; set; }

        /// <summary>
        /// (int)- Tính chất: trường bắt buộc
        /// 1: Hàng hóa, dịch vụ
        /// 2: Dòng ghi chú khuyến mại trên giá
        /// 3: Dòng ghi chú chiết khấu trên giá
        /// 4: Thông tin mô tả
        /// 5: Ghi chú độc lập
        /// 6: Hàng hóa, dịch vụ có phí
        /// </summary>
        public int? TChat { get; set; }
        /// <summary>
        /// (int)- Số thứ tự STT --------- trường bắt buộc
        /// </summary>
        public int? STT { get; set; }
        /// <summary>
        /// (string(50)) – Mã hàng hóa dịch vụ MHHDVu
        /// </summary>
        public string MHHDVu { get; set; }
        /// <summary>
        /// (string(500)) – Tên hàng hóa dịch vụ THHDVu-----trường bắt buộc
        /// </summary>
        public string THHDVu { get; set; }
        /// <summary>
        /// (string(50)) – Đơn vị tính DVTinh
        /// </summary>
        public string DVTinh { get; set; }
        /// <summary>
        /// (double(38,8)) – Số lượng SLuong
        /// </summary>
        public double? SLuong { get; set; }
        /// <summary>
        /// (double(38,8)) – Đơn giá DGia
        /// </summary>
        public double? DGia { get; set; }
        /// <summary>
        /// (double(38,8))- Thành tiền chưa có CK
        /// </summary>
        public double? ThTienChuaCK { get; set; }
        /// <summary>
        /// (double(15,8))- Tỉ lệ chiết khấu
        /// </summary>
        public double? TLCKhau { get; set; }
        /// <summary>
        /// (double(38,8)) – Số tiền chiết khấu STCKhau
        /// </summary>
        public double? STCKhau { get; set; }
        /// <summary>
        /// (double(38,8)) – Thành tiền ThTien
        /// </summary>
        public double? ThTien { get; set; }
        /// <summary>
        /// (double(15,8)) – Thuế suất TSuat
        /// </summary>
        public double? TSuat { get; set; }
        /// <summary>
        /// (double(38,8)) – Thuế TThue
        /// </summary>
        public double? TThue { get; set; }
        /// <summary>
        /// (double(38,8)) – Tổng tiền TgTien
        /// </summary>
        public double? TgTien { get; set; }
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
    }
}
