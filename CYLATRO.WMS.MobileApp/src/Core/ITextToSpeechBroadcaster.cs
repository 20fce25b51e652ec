/*
 * Speaks a given text and accepts a culture update, whose argument is marked NotNull.
 */
using CYLATRO.MobileApp.Shared.Core.Properties;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ITextToSpeechBroadcaster
    {
        void BroadcastTextToSpeech(string text);
        void UpdateCultureInfo([NotNull] CultureInfo ci);
    }
}
