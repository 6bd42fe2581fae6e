/*
 * Holds process-wide settings for the invoice connection as static properties, so every caller
 * reads and writes the same values. It also exposes two fixed status lookup tables that map ids 0
 * to 6 to display names.
 */
using ConnectInvoice.Data;
using System.Collections.Generic;

namespace ConnectInvoice
{
    public class CauHinh
    {
        public static string Url { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static string Account { get; set; }
        public static string AcPass { get; set; }
        public static string Token { get; set; }
        public static string Series { get; set; }
        public static string Pattern { get; set; }
        public static bool IsToken { get; set; } = false;
        public static List<TrangThai> TrangThaiHoaDons
        {
            // Each read builds a fresh list, so a caller that edits or sorts its copy never
            // changes what the next caller sees.
            get => new List<TrangThai>
            {
                new TrangThai{Id=0,Ten="Gốc"},
                new TrangThai{Id=1,Ten="Hủy"},
                new TrangThai{Id=2,Ten="Điều chỉnh"},
                new TrangThai{Id=3,Ten="Thay thế"},
                new TrangThai{Id=4,Ten="Giải trình"},
                new TrangThai{Id=5,Ten="Bị điều chỉnh"},
                new TrangThai{Id=6,Ten="Bị thay thế"},
            };
        }
        /// <summary>
        /// Ids here also match list positions, so index 3 and Id 3 give the same entry in either
        /// table.
        /// </summary>
        public static List<TrangThai> TrangThaiGuiThues
        {
            get => new List<TrangThai>
            {
                new TrangThai{Id=0,Ten="Chờ duyệt"},
                new TrangThai{Id=1,Ten="Chờ ký"},
                new TrangThai{Id=2,Ten="Đã ký"},
                new TrangThai{Id=3,Ten="Đã gử"},
                new TrangThai{Id=4,Ten="Thành công"},
                new TrangThai{Id=5,Ten="Có lỗi"},
                new TrangThai{Id=6,Ten="Từ chối"},
            };
        }
    }
}
