/*
 * Three string fields that Invoice_Viet attaches as its hospital template data.
 */
namespace ConnectInvoice.Models.Viet
{
    public class HospitalTemplateAdditionData
    {
        public string NamSinh { get; set; }
        public string MaSoBN { get; set; }
        public string KhoaPhong { get; set; }
    }
}
