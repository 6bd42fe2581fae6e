/*
 * Plain data holders: the outer class exposes one Result object carrying string fields and a list
 * of HoaDonViewModel entries.
 */
using System.Collections.Generic;

namespace ConnectInvoice.Models
{
    public class KetQuaViewModel<T>
    {
        public KetQuaHoaDonViewModel<T> Result { get; set; }
    }

    public class KetQuaHoaDonViewModel<T>
    {
        public string maketqua { get; set; }
        public string motaketqua { get; set; }

        /// <summary>
        /// Starts null; no empty list is created.
        /// </summary>
        public List<HoaDonViewModel> dshoadon { get; set; }
        public string base64pdf { get; set; }
        public string magiaodich { get; set; }
    }
}
