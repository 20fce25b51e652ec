/*
 * Supplies a fixed, settable clock. Today is the date part of Now and UtcNow is set one hour
 * behind Now; all three can be set afterwards without changing one another.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class StaticDateProvider : ICurrentDateProvider
    {
        /// <summary>
        /// Without arguments a built-in fixed moment is used.
        /// </summary>
        public StaticDateProvider() : this(new DateTime(2021, 1, 1, 12, 00, 00))
        {
        }

        public StaticDateProvider(DateTime now)
        {
            Now = now;
            Today = now.Date;

            UtcNow = now.AddHours(-1);
        }

        public DateTime Today { get; set; }

        public DateTime Now { get; set; }

        public DateTime UtcNow { get; set; }
    }
}
