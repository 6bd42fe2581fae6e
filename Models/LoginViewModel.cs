/*
 * Carries a user name, a password and a Ma_dvcs value, with the naming-style warning turned off.
 */
#pragma warning disable IDE1006

namespace ConnectInvoice.Models
{
    public class LoginViewModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        public string Ma_dvcs { get; set; }
    }
}
