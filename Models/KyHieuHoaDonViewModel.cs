/*
 * Holds one record of Guid ids, codes and counts, plus a creator and a time. The time is kept in a
 * string property named DateTime, which shares its name with the System type.
 */
using System;

namespace ConnectInvoice.Models
{
    public class KyHieuHoaDonViewModel
    {
        public Guid? Id { get; set; }
        public string Value { get; set; }

        public Guid? Quanlykyhieu68_id { get; set; }

        public Guid? Quanlymau68_id { get; set; }

        public int? Lhdon { get; set; }

        public string hthuc { get; set; }

        public string Khdon { get; set; }

        public string Khhdon { get; set; }

        public int? Sdmau { get; set; }

        public string Ma_dvcs { get; set; }

        public string DateTime { get; set; }

        public string User_new { get; set; }
    }
}
