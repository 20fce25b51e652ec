/*
 * Broadcasts text of a given type, optionally with different text to speak, repeats the last
 * broadcast and takes a non-null culture.
 */
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface ITextBroadcastService
    {
        void Broadcast(TextBroadcastType type, string text, string differentSpeakText = null);

        void RepeatLastBroadcast();

        void UpdateCultureInfo([NotNull] CultureInfo ci);
    }
}
