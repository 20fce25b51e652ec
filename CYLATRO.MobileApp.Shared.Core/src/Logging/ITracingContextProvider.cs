/*
 * Supplies a tracing context as a string, asynchronously.
 */
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core.Logging
{
    public interface ITracingContextProvider
    {
        Task<string> GetTracingContextAsync();
    }
}
