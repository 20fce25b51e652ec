/*
 * Outputs one text of a TextBroadcastType.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface ITextBroadcaster
    {
        void BroadcastText(TextBroadcastType type, string text);
    }
}
