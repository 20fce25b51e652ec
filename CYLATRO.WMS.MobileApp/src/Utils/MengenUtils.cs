/*
 * Quantity helpers that treat decimals within 0.0001 of each other as equal.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Utils
{
    public static class MengenUtils
    {
        private static readonly decimal Tolerance = 0.0001m;

        /// <summary>
        /// Tests the fractional part: 2.5 gives true, while 3.00005 gives false because its
        /// fraction is below the tolerance.
        /// </summary>
        public static bool IsMengeDecimal(decimal menge)
        {
            return Math.Abs(menge % 1m) >= Tolerance;
        }

        public static bool IsMengeBestaetigungspflichtig(this decimal menge)
        {
            return !MengenUtils.IsMengeEqualTo(menge, 1m);
        }

        public static bool IsMengeEqualTo(this decimal menge, decimal value)
        {
            return Math.Abs(menge - value) < Tolerance;
        }

        public static bool IsZero(this decimal menge)
        {
            return MengenUtils.IsMengeEqualTo(menge, 0m);
        }

        /// <summary>
        /// Prefers the piece count and falls back to menge only when the count is zero within
        /// tolerance.
        /// </summary>
        public static decimal GetAnzahl(this decimal stueckzahl, decimal menge)
        {
            if (!MengenUtils.IsZero(stueckzahl))
            {
                return stueckzahl;
            }

            return menge;
        }
    }
}
