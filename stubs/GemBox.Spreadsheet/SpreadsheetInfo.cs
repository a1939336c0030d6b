// Part of the stand-in for GemBox.Spreadsheet (not the real library); the work is done by NPOI.
using System;

namespace GemBox.Spreadsheet
{
    /// <summary>
    /// Licence gate. Only the vendor's free-mode key "FREE-LIMITED-KEY" is accepted: a real
    /// serial key cannot be validated by this stand-in, so it is refused like any other value.
    /// Without an accepted key, creating or saving an ExcelFile throws.
    /// </summary>
    public static class SpreadsheetInfo
    {
        private const string FreeKey = "FREE-LIMITED-KEY";
        private static bool licensed;

        public static void SetLicense(string serialKey)
        {
            licensed = serialKey == FreeKey;
        }

        internal static void CheckLicense()
        {
            if (!licensed)
            {
                throw new InvalidOperationException("GemBox.Spreadsheet: the licence key is invalid. "
                    + "Call SpreadsheetInfo.SetLicense with a valid serial key or \"" + FreeKey + "\" first.");
            }
        }
    }
}
