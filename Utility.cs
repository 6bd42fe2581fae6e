/*
 * Declares Utility, which has only an empty parameterless constructor.
 */
namespace ConnectInvoice
{
    public class Utility
    {
        public Utility()
        {
        }
    }
}
