/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE and fills the static CauHinh settings,
 * which the invoice handlers read, from one registry key.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace ConnectInvoice
{
    public class Utility
    {
        /// <summary>
        /// Creates the subkey if it is missing, then sets the value. Failures such as lacking write
        /// access are shown in a message box instead of being thrown.
        /// </summary>
        public static void Savereg(string path, string keyName, string value)
        {
            try
            {
                var reg = Registry.LocalMachine;
                using (var k1 = reg.CreateSubKey(path))
                    k1?.SetValue(keyName, value);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns the value as text, or null when the key or value is absent or reading throws.
        /// </summary>
        public static string Readreg(string path, string keyName)
        {
            try
            {
                using (var k = Registry.LocalMachine.OpenSubKey(path))
                {
                    var value = k?.GetValue(keyName);
                    return value?.ToString();
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// An absent value leaves the matching CauHinh field null. IsToken is true only for the
        /// exact text "True", so "true" or a missing value gives false.
        /// </summary>
        public static void LoadCauHinh()
        {
            var path = @"Software\BrateRelInvoice";
            CauHinh.Url = Readreg(path, "Url");
            CauHinh.UserName = Readreg(path, "UserName");
            CauHinh.Password = Readreg(path, "Pasword");
            CauHinh.Account = Readreg(path, "Account");
            CauHinh.AcPass = Readreg(path, "AcPass");
            CauHinh.Series = Readreg(path, "KyHieu");
            CauHinh.Pattern = Readreg(path, "Pattern");
            CauHinh.IsToken = Readreg(path, "IsToken") == "True";
        }

    }
}
