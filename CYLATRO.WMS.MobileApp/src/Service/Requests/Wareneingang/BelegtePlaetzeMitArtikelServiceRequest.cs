/*
 * Gives a paged group list of AssignedWarenLagerPlatzVorschlag entries with MhdCharge children for
 * one ArtikelId, ten groups per page with appending on. The base class merges a group that is
 * split across two pages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class BelegtePlaetzeMitArtikelServiceRequest : ServiceGroupListRequest<AssignedWarenLagerPlatzVorschlag, MhdCharge>, IBelegtePlaetzeMitArtikelServiceRequest
    {
        private int _artikelId;

        public BelegtePlaetzeMitArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            this.IsAppendEnabled = true;
            this.Limit = 10;
        }


        public int ArtikelId
        {
            get => _artikelId;
            set
            {
                // ParameterChanged runs only when Set reports a different ArtikelId.
                if (Set(ref _artikelId, value))
                {
                    ParameterChanged();
                }
            }
        }

        /// <summary>
        /// Returns the service task directly, using the offset and limit supplied by the base
        /// paging.
        /// </summary>
        protected override Task<List<AssignedWarenLagerPlatzVorschlag>> FetchListAsync(int offset, int limit)
        {
            return GetService<ILagerPlatzService>().GetAllAssignedWarenLagerPlatzAsync(CancellationTokenSource.Token, ArtikelId, offset, limit);
        }
    }
}
