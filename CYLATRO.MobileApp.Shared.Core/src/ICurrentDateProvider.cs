/*
 * Supplies the current date and time as Today, Now and UtcNow.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface ICurrentDateProvider
    {
        DateTime Today { get; }

        DateTime Now { get; }

        DateTime UtcNow { get; }
    }
}
