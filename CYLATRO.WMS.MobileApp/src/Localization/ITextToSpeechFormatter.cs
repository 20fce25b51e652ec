/*
 * Formats a storage location name for culture-aware text-to-speech output.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface ITextToSpeechFormatter : ICultureInfoContainer
    {
        string FormatLagerplatz(string name);
    }
}
