/*
 * Looks up serial numbers; its one asynchronous call returns the Seriennummer entries for a given
 * article key.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// Serial number Service Interface
    /// </summary>
    public interface ISeriennummerService
    {
        Task<List<Seriennummer>> GetAllSeriennummerByArtikelAsync(CancellationToken cancellationToken, int artikelId);
    }
}
