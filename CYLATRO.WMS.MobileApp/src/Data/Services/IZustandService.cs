/*
 * Looks up article conditions, general or return-specific, and return reasons for an article key.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// Zustand Service Interface
    /// </summary>
    public interface IZustandService
    {
        /// <summary>
        /// The type is qualified as Model.Zustand.Zustand because the namespace and the type share
        /// the name.
        /// </summary>
        Task<List<Model.Zustand.Zustand>> FindZustandByArtikelAsync(CancellationToken cancellationToken, int artikelId);
        Task<List<Model.Zustand.Zustand>> FindZustandForRetoureByArtikelAsync(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// Like the two condition lookups, this is keyed only by the article id.
        /// </summary>
        Task<List<ReturnReason>> FindReturnReasonAsync(CancellationToken cancellationToken, int artikelId);
    }
}
