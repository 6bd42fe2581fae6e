namespace ConnectInvoice.Models.MatBao
{
    /// <summary>
    /// One fee entry. TPhi is nullable, so an unset amount stays null rather than 0.
    /// </summary>
    public class DSLPhi
    {
        /// <summary>
        /// (string(100)) – loại phí
        /// </summary>
        public string TLPhi { get; set; }
        /// <summary>
        /// (double(38,8)) – Số tiền phí
        /// </summary>
        public double? TPhi { get; set; }
    }
}
