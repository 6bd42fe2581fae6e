/*
 * Invoice view models in two shapes. HoaDonViewModel is a flat record whose Details wraps a list
 * of HoaDonDetailViewModel lines, and HoaDonTaoViewModel swaps that for a list of such wrappers.
 * The remaining classes map through XmlSerializer onto a fixed tree: DSHDon holds one HDon, which
 * holds key and DLHDon, which splits into TTChung and NDHDon, and NDHDon holds NBan, NMua, the
 * DSHHDVu item list and TToan. Only NguoiBan is created by a constructor; every other nested
 * object and list is null until the caller builds it.
 */
using ConnectInvoice.Data;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConnectInvoice.Models
{
    public class HoaDonViewModel
    {
        public string Inv_invoiceAuth_id { set; get; }
        public string Hoadon68_id { set; get; }
        public string Inv_invoiceNumber { set; get; }
        public string Shdon { set; get; }
        public string Inv_originalId { set; get; }
        /// <summary>
        /// The issue date is kept as a string, so its format is whatever the caller supplies.
        /// </summary>
        public string Inv_invoiceIssuedDate { set; get; }
        public string Inv_invoiceSeries { set; get; }
        public string So_benh_an { set; get; }
        public string Inv_currencyCode { set; get; }
        /// <summary>
        /// A nullable double here, while HoaDonBase.ExchangeRate is a decimal, so copying between
        /// them needs a cast.
        /// </summary>
        public double? Inv_exchangeRate { set; get; }
        public string Inv_paymentMethodName { set; get; }
        public string Inv_buyerDisplayName { set; get; }
        public string Inv_buyerLegalName { set; get; }
        public string Inv_buyerTaxCode { set; get; }
        public string Inv_buyerAddressLine { set; get; }
        public string Inv_buyerEmail { set; get; }
        public string Inv_buyerBankAccount { set; get; }
        public string Inv_buyerBankName { set; get; }
        public double? Inv_discountAmount { set; get; }
        public double? Inv_TotalAmountWithoutVat { set; get; }
        public double? Inv_vatAmount { set; get; }
        public double? Inv_TotalAmount { set; get; }
        public string Amount_to_word { set; get; }
        public int? Trang_thai { set; get; }
        public int? Trang_thai_hd { set; get; }
        /// <summary>
        /// A single wrapper whose Data list is null until assigned.
        /// </summary>
        public DetailViewModel Details { set; get; }
    }

    public class DetailViewModel
    {
        public List<HoaDonDetailViewModel> Data { set; get; }
    }

    public class HoaDonTaoViewModel : HoaDonViewModel
    {
        /// <summary>
        /// The new modifier hides the base Details instead of overriding it, so both properties
        /// exist on one object; code holding the object as a HoaDonViewModel reads the base single
        /// wrapper, which stays null unless set separately.
        /// </summary>
        public new List<DetailViewModel> Details { set; get; }
    }    

    /// <summary>
    /// XmlRoot here names the document element DSHDon when this type is serialized; on the nested
    /// classes XmlRoot only counts when they are serialized on their own, since as properties the
    /// XmlElement name on the parent decides the tag.
    /// </summary>
    [XmlRoot(ElementName = "DSHDon")]
    public class HoaDonTinhTienVnptViewModel
    {
        [XmlElement(ElementName = "HDon")]
        public HoaDonVnpt HoaDon { set; get; }
    }

    [XmlRoot(ElementName = "HDon")]
    public class HoaDonVnpt
    {
        [XmlElement(ElementName = "key")]
        public string Key { set; get; }
        [XmlElement(ElementName = "DLHDon")]
        public DuLieuHoaDonVnpt DuLieuHoaDon { set; get; }
    }

    [XmlRoot(ElementName = "DLHDon")]
    public class DuLieuHoaDonVnpt
    {
        [XmlElement(ElementName = "TTChung")]
        public ThongTinChungVnpt ThongTinChung { set; get; }
        [XmlElement(ElementName = "NDHDon")]
        public NoiDungHoaDonVnpt NoiDungHoaDon { set; get; }
    }

    [XmlRoot(ElementName = "NDHDon")]
    public class NoiDungHoaDonVnpt
    {
        /// <summary>
        /// Creating NguoiBan up front means an NBan element is always written, even with no fields
        /// filled, whereas NMua, DSHHDVu and TToan are left out while null; on reading, a missing
        /// NBan still leaves an empty seller object rather than null.
        /// </summary>
        public NoiDungHoaDonVnpt()
        {
            this.NguoiBan = new NguoiBanVnpt();
        }

        [XmlElement(ElementName = "NBan")]
        public NguoiBanVnpt NguoiBan { set; get; }
        [XmlElement(ElementName = "NMua")]
        public NguoiMuaVnpt NguoiMua { set; get; }
        /// <summary>
        /// XmlArray wraps the list in one DSHHDVu element with an HHDVu child per item; a null list
        /// writes no wrapper, and an empty list writes an empty DSHHDVu.
        /// </summary>
        [XmlArray(ElementName = "DSHHDVu")]
        [XmlArrayItem(ElementName = "HHDVu")]
        public List<HangHoaDichVuVnpt> HangHoaDichVus { set; get; }
        [XmlElement(ElementName = "TToan")]
        public ThanhToanVnpt ThanhToan { set; get; }
    }

    [XmlRoot(ElementName = "TTChung")]
    public class ThongTinChungVnpt
    {
        [XmlElement(ElementName = "SHDon")]
        public string SoHoaDon { set; get; }
        [XmlElement(ElementName = "MHSo")]
        public string MaHoSo { set; get; }
        [XmlElement(ElementName = "SBKe")]
        public string SoBangKe { set; get; }
        [XmlElement(ElementName = "NBKe")]
        public string NgayBangKe { set; get; }
        [XmlElement(ElementName = "DVTTe")]
        public string DonViTienTe { set; get; }
        [XmlElement(ElementName = "TGia")]
        public double? TyGia { set; get; }
        [XmlElement(ElementName = "HTTToan")]
        public string HinhThucThanhToan { set; get; }
    }

    [XmlRoot(ElementName = "NBan")]
    public class NguoiBanVnpt
    {
        /// <summary>
        /// Ten, MST, SDThoai, DCTDTu, STKNHang and TNHang are reused in NMua; only the parent
        /// element tells seller and buyer apart.
        /// </summary>
        [XmlElement(ElementName = "Ten")]
        public string Ten { set; get; }
        [XmlElement(ElementName = "MST")]
        public string MaSoThue { set; get; }
        [XmlElement(ElementName = "SDThoai")]
        public string SoDienThoai { set; get; }
        [XmlElement(ElementName = "DCTDTu")]
        public string Email { set; get; }
        [XmlElement(ElementName = "STKNHang")]
        public string SoTaiKhoanNganHang { set; get; }
        [XmlElement(ElementName = "TNHang")]
        public string NganHang { set; get; }
        [XmlElement(ElementName = "Fax")]
        public string Fax { set; get; }
        [XmlElement(ElementName = "LDDNBo")]
        public string LenhDieuDongNoiBo { set; get; }
        [XmlElement(ElementName = "HDSo")]
        public string HopDongSo { set; get; }
    }

    [XmlRoot(ElementName = "NMua")]
    public class NguoiMuaVnpt
    {
        [XmlElement(ElementName = "Ten")]
        public string Ten { set; get; }
        [XmlElement(ElementName = "MST")]
        public string MaSoThue { set; get; }
        [XmlElement(ElementName = "DChi")]
        public string DiaChi { set; get; }
        [XmlElement(ElementName = "SDThoai")]
        public string SoDienThoai { set; get; }
        [XmlElement(ElementName = "DCTDTu")]
        public string Email { set; get; }
        [XmlElement(ElementName = "MKHang")]
        public string MaKhachHang { set; get; }
        [XmlElement(ElementName = "HVTNMHang")]
        public string HoTenNguoiMuaHang { set; get; }
        [XmlElement(ElementName = "STKNHang")]
        public string SoTaiKhoanNganHang { set; get; }
        [XmlElement(ElementName = "TNHang")]
        public string NganHang { set; get; }
        [XmlElement(ElementName = "HVTNNHang")]
        public string NguoiNhanHang { set; get; }
    }

    [XmlRoot(ElementName = "HHDVu")]
    public class HangHoaDichVuVnpt
    {
        /// <summary>
        /// TinhChat, SoLuong, DonGia and ThanhTien are non-nullable, so they are always written, as
        /// 0 when never set.
        /// </summary>
        [XmlElement(ElementName = "TChat")]
        public int TinhChat { set; get; }
        [XmlElement(ElementName = "STT")]
        public string SoThuTu { set; get; }
        [XmlElement(ElementName = "MHHDVu")]
        public string MaHangHoa { set; get; }
        [XmlElement(ElementName = "THHDVu")]
        public string TenHangHoa { set; get; }
        [XmlElement(ElementName = "DVTinh")]
        public string DonViTinh { set; get; }
        [XmlElement(ElementName = "SLuong")]
        public double SoLuong { set; get; }
        [XmlElement(ElementName = "DGia")]
        public double DonGia { set; get; }
        [XmlElement(ElementName = "TLCKhau")]
        public double? TyLeChietKhau { set; get; }
        [XmlElement(ElementName = "STCKhau")]
        public double? ChietKhau { set; get; }
        [XmlElement(ElementName = "ThTien")]
        public double ThanhTien { set; get; }
        [XmlElement(ElementName = "TSuat")]
        public double? ThueXuat { set; get; }
        [XmlElement(ElementName = "TThue")]
        public double? TienThue { set; get; }
        [XmlElement(ElementName = "TSThue")]
        public double? TienSauThue { set; get; }
    }

    [XmlRoot(ElementName = "TToan")]
    public class ThanhToanVnpt
    {
        [XmlElement(ElementName = "TgTCThue")]
        public double? TongTienChuaThue { set; get; }
        [XmlElement(ElementName = "TgTThue")]
        public double? TongTienThue { set; get; }
        [XmlElement(ElementName = "TTCKTMai")]
        public double? TongChietKhau { set; get; }
        /// <summary>
        /// TongTien and TongTienChu are set separately; nothing here keeps the amount in words in
        /// step with the number.
        /// </summary>
        [XmlElement(ElementName = "TgTTTBSo")]
        public double? TongTien { set; get; }
        [XmlElement(ElementName = "TgTTTBChu")]
        public string TongTienChu { set; get; }
    }
}
