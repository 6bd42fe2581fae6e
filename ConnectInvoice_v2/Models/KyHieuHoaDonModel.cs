/*
 * Data holder with nullable Guid ids, nullable int codes and string fields.
 */
using System;

namespace ConnectInvoice.Models
{
    public class KyHieuHoaDonViewModel
    {
        public Guid? Id { set; get; }
        public string Value { set; get; }
        public Guid? Quanlykyhieu68_id { set; get; }
        public Guid? Quanlymau68_id { set; get; }
        public int? Lhdon { set; get; }
        public string hthuc { set; get; }
        public string Khdon { set; get; }
        public string Khhdon { set; get; }
        public int? Sdmau { set; get; }
        public string Ma_dvcs { set; get; }
        /// <summary>
        /// Inside this class the simple name DateTime means this string property, so the system
        /// type must be written System.DateTime.
        /// </summary>
        public string DateTime { set; get; }
        public string User_new { set; get; }
    }
}
