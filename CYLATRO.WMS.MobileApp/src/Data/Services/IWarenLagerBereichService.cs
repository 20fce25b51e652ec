/*
 * Provides one asynchronous call that returns every warehouse area known to the service.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// WarenLagerBereich Service Interface
    /// </summary>
    public interface IWarenLagerBereichService
    {
        /// <summary>
        /// The return type is written out in full because the type and its namespace share the name
        /// WarenLagerBereich.
        /// </summary>
        Task<List<CYLATRO.WMS.MobileApp.Model.WarenLagerBereich.WarenLagerBereich>> GetAllLagerBereicheAsync(CancellationToken cancellationToken);
    }
}
