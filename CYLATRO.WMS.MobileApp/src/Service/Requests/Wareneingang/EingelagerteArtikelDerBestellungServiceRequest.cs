/*
 * Gives a paged list of ArtikelMitEinlagerungen groups for one BestellungId, five per page with
 * appending on, fetched from IArtikelService. ServiceGroupListRequest merges groups that are split
 * across pages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EingelagerteArtikelDerBestellungServiceRequest : EingelagerteArtikelServiceRequest, IEingelagerteArtikelDerBestellungServiceRequest
    {
        private int _bestellungId;

        public EingelagerteArtikelDerBestellungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            this.IsAppendEnabled = true;
            this.Limit = 5;
        }
        
        public int BestellungId
        {
            get => _bestellungId;
            set
            {
                // Only a BestellungId that Set reports as changed calls ParameterChanged, so
                // assigning the same id again does nothing more.
                if (Set(ref _bestellungId, value))
                {
                    this.ParameterChanged();
                }
            }
        }

        /// <summary>
        /// The offset and limit come from the base paging and are forwarded unchanged, along with
        /// the token.
        /// </summary>
        protected override async Task<List<ArtikelMitEinlagerungen>> FetchListAsync(int offset, int limit)
        {
            return await this.GetService<IArtikelService>().FindAllWarehousedArtikelFromBestellungAsync(
                this.CancellationTokenSource.Token, BestellungId, offset, limit);
        }
    }
}
