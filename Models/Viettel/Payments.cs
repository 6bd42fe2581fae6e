/*
 * Pairs a payment method code with its display name.
 */
namespace ConnectInvoice.Models.Viettel
{
    public class Payments
    {
        public string PaymentMethod { get; set; }
        public string PaymentMethodName { get; set; }
    }
}
