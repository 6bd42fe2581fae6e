/*
 * Declares the GET request types for reading invoices: two take an Id from the last path segment,
 * while the list query has no route placeholders, so its three filters are bound from the query
 * string.
 */
using ConnectInvoice.Data;
using ServiceStack;

namespace ConnectInvoice
{
    [Route("/hoa-don/get-view-pdf/{Id}", Verbs = "GET")]
    public class GetViewPdf : IReturn<HoaDonBase>
    {
        public string Id { get; set; }
    }

    [Route("/hoa-don/get-by-id/{Id}", Verbs = "GET")]
    public class GetHoaDon : IReturn<HoaDonBase>
    {
        public string Id { get; set; }
    }

    [Route("/hoa-don/get-list-hoa-don", Verbs = "GET")]
    public class GetListHoaDon : IReturn<HoaDonBase>
    {
        public string TuNgay { get; set; }
        public string DenNgay { get; set; }
        public string Filter { get; set; }
    }
}
