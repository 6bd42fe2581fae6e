/*
 * Holds a login response: token fields plus user, company and tax details, with nullable numbers
 * and a nullable flag.
 */
using Newtonsoft.Json;

namespace ConnectInvoice.Models
{
    public class LoginResult
    {
        /// <summary>
        /// These four names match the lowercase underscore keys of an OAuth token response, so JSON
        /// deserialization can map them by name.
        /// </summary>
        public string access_token { get; set; }
        public string token_type { get; set; }
        /// <summary>
        /// Nullable so an absent lifetime stays null rather than zero.
        /// </summary>
        public int? expires_in { get; set; }
        public string refresh_token { get; set; }

        public string UserID { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string RoleType { get; set; }

        public int? CompanyID { get; set; }

        public string TaxCode { get; set; }

        public bool? IsInvoiceWithCode { get; set; }

        public string OrganizationUnitID { get; set; }


    }
}
