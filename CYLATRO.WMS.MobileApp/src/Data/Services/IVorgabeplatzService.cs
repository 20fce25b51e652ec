using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// Vorgabeplatz Service Interface
    /// </summary>
    public interface IVorgabeplatzService
    {
        /// <summary>
        /// Looks up the default bin of one article.
        /// </summary>
        Task<Vorgabe> FindVorgabeplatzByArtikelAsync(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// Replaces the default bin of an article; the Guid identifier marks the submission.
        /// </summary>
        Task<Vorgabe> ChangeVorgabeplatzAsync(CancellationToken cancellationToken, int artikelId, Vorgabe vorgabe, Guid identifier);
        /// <summary>
        /// In the mobileapp the warehouseplace must be recoursed. 
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="artikelId">  >Pflicht</param>
        Task<bool> DeleteVorgabeplatzAsync(CancellationToken cancellationToken, int artikelId);
    }
}
