/*
 * Lists the storage locations that hold a given article, as
 * GroupedWarenLagerPlatzArtikelWithMhdCharge groups of MhdCharge items. It pages through the
 * location service using the offset and limit supplied by the base group-list request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IFindAllWarenLagerPlatzByArtikel" />
    public class FindAllWarenLagerPlatzByArtikel : ServiceGroupListRequest<GroupedWarenLagerPlatzArtikelWithMhdCharge, MhdCharge>, IFindAllWarenLagerPlatzByArtikel
    {
        /// <inheritdoc />
        public FindAllWarenLagerPlatzByArtikel(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // Append mode and a page size of 10 are set here. ArtikelId is assigned after
            // construction and must be set before the first fetch.
            IsAppendEnabled = true;
            Limit = 10;
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task<List<GroupedWarenLagerPlatzArtikelWithMhdCharge>> FetchListAsync(int offset, int limit)
            => await GetService<ILagerPlatzService>().GetAllWarenLagerPlatzByArtikelAsync(CancellationTokenSource.Token, ArtikelId, offset, limit);
    }
}
