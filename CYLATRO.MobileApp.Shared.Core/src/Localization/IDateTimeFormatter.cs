/*
 * Formats a DateTime as a short date, a short time, or a short date and time. The inherited
 * CultureInfo property exposes the culture.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public interface IDateTimeFormatter : ICultureInfoContainer
    {
        string ToShortDate(DateTime dateTime);

        string ToShortTime(DateTime dateTime);

        string ToShortDateTime(DateTime dateTime);
    }
}
