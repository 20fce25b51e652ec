using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using Newtonsoft.Json;

    /// <summary>
    /// The server response content when the basic authentication was not correct.
    /// <see href="https://datatracker.ietf.org/doc/html/rfc6749#section-5.2"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BadAuthRequestResponseContent
    {
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        [JsonProperty(PropertyName = "error_description")]
        public string ErrorDescription { get; set; }
    }
}
