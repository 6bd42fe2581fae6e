/*
 * Pairs a nullable field id with one string value; Invoice_Viet keeps a list of these.
 */
namespace ConnectInvoice.Models.Viet
{
    public class ExtendField
    {
        public int? fieldId { get; set; }
        public string invoice_product_extend_field { get; set; }
    }
}
