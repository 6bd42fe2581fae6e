/*
 * Builds a new invoice API client on each call, choosing its type from the service key in
 * _CauHinh; InvoiceService calls this in its constructor.
 */
using static ConnectInvoice.Common;

namespace ConnectInvoice.Services
{
    public class InitInvoiceService
    {
        public static IInvoiceService GetApiService()
        {
            if (_CauHinh.InvoiceService == InvoiceService_Win)
            {
                return new WinService();
            }
            else if (_CauHinh.InvoiceService == InvoiceService_Viettel)
            {
                return new ViettelService();
            }
            else if (_CauHinh.InvoiceService == InvoiceService_M)
            {
                return new ViettelService();
            }
            else if (_CauHinh.InvoiceService == InvoiceService_Viet)
            {
                return new VietService();
            }
            else if (_CauHinh.InvoiceService == InvoiceService_MatBao)
            {
                return new MatBaoService();
            }
            // Reached when the key matches none of the five values, so callers get null.
            return null;
        }
    }
}
