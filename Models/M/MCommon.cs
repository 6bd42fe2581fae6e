/*
 * Supplies two fixed status lookup lists, TrangThaiHoaDons and TrangThaiGuiThues, each pairing an
 * Id from 0 to 6 with a display name.
 */
using ConnectInvoice.Data;
using System.Collections.Generic;

namespace ConnectInvoice.Models.M
{
    public static class MCommon
    {
        public static List<TrangThai> TrangThaiHoaDons
        {
            // Each read builds a fresh list of new items, so a caller that edits it changes only
            // its own copy; Ids run 0 to 6 in order, so an Id equals its list index, e.g. Id 3
            // sits at index 3.
            get
            {
                return new List<TrangThai>(){
                    new TrangThai(){Ten = "Gốc", Id = 0},
                    new TrangThai(){Ten = "Hủy", Id = 1},
                    new TrangThai(){Ten = "Điều chỉnh", Id = 2},
                    new TrangThai(){Ten = "Thay thế", Id = 3},
                    new TrangThai(){Ten = "Giải trình", Id = 4},
                    new TrangThai(){Ten = "Bị điều chỉnh", Id = 5},
                    new TrangThai(){Ten = "Bị thay thế", Id = 6} };
            }
        }

        public static List<TrangThai> TrangThaiGuiThues
        {
            // Same pattern as TrangThaiHoaDons: a new seven-item list on every read, with each Id
            // matching its position.
            get
            {
                return new List<TrangThai>(){
                    new TrangThai(){Ten = "Chờ duyệt", Id = 0},
                    new TrangThai(){Ten = "Chờ ký", Id = 1},
                    new TrangThai(){Ten = "Đã ký", Id = 2},
                    new TrangThai(){Ten = "Đã gửi", Id = 3},
                    new TrangThai(){Ten = "Thành công", Id = 4},
                    new TrangThai(){Ten = "Có lỗi", Id = 5},
                    new TrangThai(){Ten = "Từ chối", Id = 6} };
            }
        }
    }
}
