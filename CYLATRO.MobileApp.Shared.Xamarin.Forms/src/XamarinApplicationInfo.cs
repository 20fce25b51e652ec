using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Base of the platform application infos of Xamarin apps.
    /// </summary>
    public abstract class XamarinApplicationInfo : BaseApplicationInfo
    {
        /// <summary>
        /// The assembly of the Xamarin.Forms app, which holds the app's embedded resources.
        /// </summary>
        protected virtual Assembly GetXamarinAppAssembly()
        {
            return GetType().Assembly;
        }

        /// <summary>
        /// Name prefix of the embedded resources in <see cref="GetXamarinAppAssembly"/>.
        /// </summary>
        protected virtual string GetEmbeddedResourcePrefix()
        {
            return GetXamarinAppAssembly().GetName().Name + ".Resources";
        }

        /// <summary>
        /// The licences listed in the app's embedded LicenseInformation.json.
        /// </summary>
        public override async Task<List<ThirdPartyLicense>> LoadThirdPartyLicensesAsync()
        {
            return JsonConvert.DeserializeObject<List<ThirdPartyLicense>>(await ReadEmbeddedResourceAsync("LicenseInformation.json"));
        }

        /// <summary>
        /// The text of the licence file the licence names, embedded beside LicenseInformation.json.
        /// </summary>
        public override Task<string> LoadThirdPartyLicenseTextAsync(ThirdPartyLicense license)
        {
            return ReadEmbeddedResourceAsync(license.Filename);
        }

        private async Task<string> ReadEmbeddedResourceAsync(string name)
        {
            using (var stream = GetXamarinAppAssembly().GetManifestResourceStream(GetEmbeddedResourcePrefix() + "." + name))
            using (var reader = new StreamReader(stream))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}
