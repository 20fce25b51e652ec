/*
 * Shows an expandable list of articles with their storage entries, loaded by a request of the
 * given type. After the request appends child entries, the newest article row is refreshed so it
 * shows them.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
    using System.Linq;

    public class ArtikelPreviewMitEinlagerungenListViewModel<TServiceListRequestType> : ServiceListRequestExpandableListViewModel<ArtikelMitEinlagerungen, ArtikelEinlagerungInfo, EingelagerterArtikelViewModel, ArtikelEinlagerungInfoViewModel, TServiceListRequestType>
        where TServiceListRequestType : class, IEingelagerteArtikelServiceRequest
    {
        public ArtikelPreviewMitEinlagerungenListViewModel(IBaseViewModelParams parameters, TServiceListRequestType serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }

        /// <inheritdoc />
        protected override void ServiceListRequest_OnDidAppendChildren(ArtikelMitEinlagerungen model)
        {
            // Relies on the row for the model just appended being the last one in Items; the model
            // argument itself is not used.
            var eingelagerterArtikel = this.Items.Last();
            // Rebuilds the child rows of that row, then its title text.
            eingelagerterArtikel.UpdateItems();
            eingelagerterArtikel.SetTitleText();
        }
    }
}
