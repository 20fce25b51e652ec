/*
 * Parses a date string and returns a nullable DateTime.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public interface IDateTimeParser : ICultureInfoContainer
    {
        DateTime? ParseDateString(string input);
    }
}
