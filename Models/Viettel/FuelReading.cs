/*
 * Holds one logged pump reading: pump and product codes and names, quantity, price, batch and a
 * ThanhTienLog total. StartDate is a nullable DateTime but EndDate is a string, so the two need
 * different parsing and formatting.
 */
using System;

namespace ConnectInvoice.Models.Viettel
{
    public class FuelReading
    {
            public string IdLog { get; set; }   

            public string NoteLog { get; set; }   

            public string PumpCode { get; set; }
   

            public string PumpName { get; set; }


            public decimal? QtyLog { get; set; }


            public decimal? PriceLog { get; set; }


            public string ProductCode { get; set; }


            public string ProductName { get; set; }


            public DateTime? StartDate { get; set; }


            public string EndDate { get; set; }


            public string Batch { get; set; }


            public decimal? ThanhTienLog { get; set; }
    }
}
