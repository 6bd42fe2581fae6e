/*
 * Plain data holder pairing a bank account number with its name.
 */
namespace ConnectInvoice.Models
{
    public class Bank
    {
        public string AccountNumber { get; set; }
        public string Name { get; set; }
    }
}
