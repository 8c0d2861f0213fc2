using System;
using Microsoft.VisualBasic;

namespace LCDpingbianji
{
    /// <summary>
    /// Microsoft.VisualBasic.Strings.StrConv for the dialogs of this namespace (it is found before
    /// the imported one). Where the platform has no Simplified/Traditional Chinese conversion
    /// (Mono throws PlatformNotSupportedException) the text is kept as typed.
    /// </summary>
    static class Strings
    {
        public static string StrConv(string str, VbStrConv conversion, int localeID)
        {
            try
            {
                return Microsoft.VisualBasic.Strings.StrConv(str, conversion, localeID);
            }
            catch (PlatformNotSupportedException)
            {
                return str;
            }
        }
    }
}
