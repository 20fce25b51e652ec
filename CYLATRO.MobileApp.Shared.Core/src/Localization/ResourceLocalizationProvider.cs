/*
 * Looks up strings through two ResourceManagers over the same assembly, one for app text and one
 * for server text. Each lookup uses the culture currently held by the shared wrapper, so a culture
 * change takes effect without rebuilding the provider. A null or missing key returns the caller's
 * fallback value, and format arguments are applied only to strings found in resources. Supported
 * cultures are found once, by probing every culture for its own resource set, and then cached.
 * CurrentRegion is simply stored here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /**
     * Localization Provider that uses .resx files.
     * */
    public class ResourceLocalizationProvider : ILocalizationProvider, ICultureInfoContainer
    {
        private readonly ResourceManager _resourceManager;
        private readonly ResourceManager _serverResourceManager;
        private readonly ICultureInfoWrapper _cultureInfoWrapper;

        private List<CultureInfo> _supportedCultureInfos;

        public ResourceLocalizationProvider(
            string baseName, 
            string serverBaseName, 
            Assembly assembly, 
            ICultureInfoWrapper cultureInfoWrapper)
        {
            if (baseName == null)
            {
                throw new ArgumentNullException(nameof(baseName));
            }

            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            _resourceManager = new ResourceManager(baseName, assembly);
            _serverResourceManager = new ResourceManager(serverBaseName, assembly);
            _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));
        }

        public RegionInfo CurrentRegion { get; set; }

        /// <summary>
        /// Read on every lookup, so the latest wrapper culture is always used.
        /// </summary>
        public CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

        public string Localize(string key, params object[] args)
        {
            return LocalizeWithDefault(key, null, args);
        }

        public string LocalizeServer(string key, params object[] args)
        {
            return LocalizeServerWithDefault(key, null, args);
        }

        public string LocalizeWithDefault(string key, string fallbackValue, params object[] args)
        {
            string resultString = null;
            if (key != null)
            {
                // ResourceManager.GetString walks parent cultures down to the neutral resources
                // before returning null.
                resultString = _resourceManager.GetString(key, CultureInfo);
            }
                
            // The fallback value is returned unformatted even when arguments are given, so a
            // missing key with no fallback yields null.
            if (resultString == null)
            {
                resultString = fallbackValue;
            }
            else if (args.Length > 0)
            {
                // For example, "{0} items" with argument 3 becomes "3 items".
                resultString = string.Format(resultString, args);
            }

            return resultString;
        }

        public string LocalizeServerWithDefault(string key, string fallbackValue, params object[] args)
        {
            string resultString = null;
            if (key != null)
            {
                resultString = _serverResourceManager.GetString(key, CultureInfo);
            }
                
            if (resultString == null)
            {
                resultString = fallbackValue;
            }
            else if (args.Length > 0)
            {
                resultString = string.Format(resultString, args);
            }

            return resultString;
        }

        public IEnumerable<CultureInfo> GetSupportedCultureInfos()
        {
            // The list is built on the first call and reused afterwards. It reflects only the app
            // resources, not the server ones.
            if (_supportedCultureInfos != null)
            {
                return _supportedCultureInfos;
            }

            var cis = new List<CultureInfo>();
            foreach (var ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                try
                {
                    // The invariant culture maps to the neutral base resources, so it would always
                    // be found; it is excluded so that only real translations count.
                    if (ci.Equals(CultureInfo.InvariantCulture))
                    {
                        continue;
                    }

                    // With tryParents set to false, only cultures with their own resources count.
                    // For example, a "de" satellite makes "de" supported but not "de-AT".
                    var rs = _resourceManager.GetResourceSet(ci, true, false);
                    if (rs != null)
                    {
                        cis.Add(ci);
                    }
                }
                catch (CultureNotFoundException)
                {
                }
            }

            _supportedCultureInfos = cis;
            return cis;
        }
    }
}
