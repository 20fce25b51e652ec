/*
 * Records page views and events by writing them to the logger only. The key/value overload wraps
 * the pair in a one-entry dictionary and reuses the dictionary overload.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class AnalyticsService : IAnalyticsService
    {
        [NotNull] private readonly ILogger _logger;

        public AnalyticsService([NotNull] ILogger logger)
        {
            CodeGuard.ArgumentNotNull(logger, nameof(logger));

            _logger = logger;
        }

        public void TrackPage(string pageId)
        {
            _logger.Log("TrackPage: {0}", pageId);
        }

        public void TrackEvent(string name)
        {
            _logger.Log("TrackEvent: {0}", name);
        }

        public void TrackEvent(string name, string key, string value)
        {
            // A null key makes the Dictionary initializer throw ArgumentNullException.
            Dictionary<string, string> parameters = new Dictionary<string, string> { { key, value } };
            TrackEvent(name, parameters);
        }

        public void TrackEvent(string name, IDictionary<string, string> parameters)
        {
            // Pairs join as key=value separated by spaces, so name "Scan" with {mode: auto} logs
            // "TrackEvent: Scan mode=auto". A null dictionary makes Select throw.
            string parametersString = string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"));
            _logger.Log($"TrackEvent: {name} {parametersString}");
        }
    }
}
