// Stand-in for the host's licence framework (CYLATRO.Wawi.License): this stand-in grants no licence.
namespace CYLATRO.Wawi.License.Core.Domain.Keys
{
    /// <summary>Identifies one licensed feature.</summary>
    public abstract class LicenseKey
    {
    }

    public sealed class FeatureFreightShipmentLicenseKey : LicenseKey
    {
    }

    public sealed class FeatureRepackAndSavePackageContentLicenseKey : LicenseKey
    {
    }

    public sealed class FeatureShippingCompletionLicenseKey : LicenseKey
    {
    }

    public sealed class FeatureShippingPreperationLicenseKey : LicenseKey
    {
    }

    public sealed class FeatureWmsIdentischeAuftraegeLicenseKey : LicenseKey
    {
    }

    public sealed class FeatureWmsPickPackLicenseKey : LicenseKey
    {
    }
}

namespace CYLATRO.Wawi.License.Core.Domain.Model
{
    using CYLATRO.Wawi.License.Core.Domain.Keys;

    /// <summary>A licence as the licence server answered it.</summary>
    public abstract class LicenseBase
    {
        /// <summary>The licence server stand-in refuses every licence.</summary>
        public virtual bool IsValid() => false;
    }

    public class LicenseBase<TKey> : LicenseBase
        where TKey : LicenseKey
    {
    }
}

namespace CYLATRO.Wawi.License.Core.ApplicationServices
{
    using CYLATRO.Wawi.License.Core.Domain.Keys;
    using CYLATRO.Wawi.License.Core.Domain.Model;

    /// <summary>Collects the licences and licence keys modules declare.</summary>
    public class LicenseRegistrar
    {
        private readonly List<Type> _registered = new();

        public IReadOnlyCollection<Type> Registered => _registered.AsReadOnly();

        public LicenseRegistrar RegisterType<TLicense>()
            where TLicense : LicenseBase
        {
            _registered.Add(typeof(TLicense));
            return this;
        }

        public LicenseRegistrar Register<TKey>()
            where TKey : LicenseKey
        {
            _registered.Add(typeof(TKey));
            return this;
        }
    }

    /// <summary>Answers licence look-ups. No licence server is reachable here, so every licence is invalid.</summary>
    public class LicenseServiceV2
    {
        public LicenseBase<TKey> GetLicenseByKey<TKey>()
            where TKey : LicenseKey
        {
            return new LicenseBase<TKey>();
        }
    }
}
