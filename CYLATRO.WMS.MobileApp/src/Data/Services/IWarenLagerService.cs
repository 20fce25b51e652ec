/*
 * Provides one asynchronous call that returns the warehouses offered for relocation.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// WarenLager Service Interface
    /// </summary>
    public interface IWarenLagerService
    {
        Task<List<UmlagerungsWarenLager>> GetAllWarenLagerAsync(CancellationToken cancellationToken);
    }
}
