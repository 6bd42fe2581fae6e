/*
 * Carries an access token and its expiry, both kept as strings.
 */
namespace ConnectInvoice.Models.MatBao
{
    public class Result_Login
    {
        public string accessToken { get; set; }
        public string expiredDate { get; set; }
    }
}
