/*
 * Declares FontCase for letter case and FontIndex for text encodings, with UnKnown set to -1.
 */
namespace ZallaNix.Client.Interop
{
    public enum FontCase
    {
        UpperCase = 0,
        LowerCase = 1,
        /// <summary>
        /// Normal gets the implicit value 2.
        /// </summary>
        Normal
    }

    public enum FontIndex
    {
        UnKnown = -1,
        NCR = 0,
        UTF8 = 1,
        TCVN3 = 2,
        VNI = 3,
        CP1258 = 4,
        UTH = 5,
        UNICODE = 6,
        NonDiacritic = 7,
        VIQR = 8,
    }
}
