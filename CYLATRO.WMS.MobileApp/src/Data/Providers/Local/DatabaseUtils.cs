using System;
using CYLATRO.WMS.MobileApp.Model.Info;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// String comparison of the offline backend's searches, case-insensitive like the keyword
    /// match of the articles. A null value never matches.
    /// </summary>
    internal static class DatabaseUtils
    {
        public static bool StringCompare(string value, string keyword, InfoSearchMatch searchMatch)
        {
            if (value == null || keyword == null)
            {
                return false;
            }

            switch (searchMatch)
            {
                case InfoSearchMatch.Like:
                    return value.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
                case InfoSearchMatch.Begins:
                    return value.StartsWith(keyword, StringComparison.OrdinalIgnoreCase);
                default:
                    return string.Equals(value, keyword, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
