/*
 * Tracks page views and named events, each event with no data, one key-value pair or a dictionary.
 */
using System.Collections.Generic;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IAnalyticsService
    {
        void TrackPage(string pageId);

        void TrackEvent(string name);

        void TrackEvent(string name, string key, string value);

        void TrackEvent(string name, IDictionary<string, string> parameters);
    }
}
