/*
 * Supplies today's local date, the local time and the UTC time from the system clock.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class CurrentDateProvider : ICurrentDateProvider
    {
        public DateTime Today => DateTime.Today;

        public DateTime Now => DateTime.Now;

        public DateTime UtcNow => DateTime.UtcNow;
    }
}
