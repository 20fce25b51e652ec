// Stand-in for the host's number ranges (CYLATRO.Wawi.Stammdaten): each range counts up from 1.
namespace CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.Domain.Keys
{
    /// <summary>Names the number range of one kind of domain object.</summary>
    public sealed class DomainObjectTypeKey
    {
        public DomainObjectTypeKey(string name)
        {
            Name = name;
        }

        public static DomainObjectTypeKey SsccSerialReferenceKey { get; } = new DomainObjectTypeKey("SsccSerialReference");

        public string Name { get; }
    }
}

namespace CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.ApplicationServices
{
    using CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.Domain.Keys;

    public interface INumberRangeService
    {
        string GetNext(DomainObjectTypeKey key);

        Task<string> GetNextAsync(DomainObjectTypeKey key, CancellationToken cancellationToken = default);
    }

    /// <summary>Keeps one counter per range in memory; the first number of a range is 1.</summary>
    public class NumberRangeService : INumberRangeService
    {
        private readonly Dictionary<string, int> _counters = new();

        public string GetNext(DomainObjectTypeKey key)
        {
            lock (_counters)
            {
                _counters.TryGetValue(key.Name, out int current);
                _counters[key.Name] = ++current;
                return current.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public Task<string> GetNextAsync(DomainObjectTypeKey key, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(GetNext(key));
        }
    }
}
