/*
 * Holds an ETag together with response content, as two settable strings with no validation.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class EtagCacheEntry
    {
        public string Etag { get; set; }

        public string ResponseContent { get; set; }
    }
}
