/*
 * Pairs a nullable field id with a string value, for extra buyer-level data.
 */
namespace ConnectInvoice.Models.Viet
{
    public class BuyerInfoExtendField
    {
        public int? fieldId { get; set; }
        public string value { get; set; }
    }
}
