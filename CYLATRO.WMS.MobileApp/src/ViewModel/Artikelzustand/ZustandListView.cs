/*
 * List of Zustand entries wrapped in ZustandViewModel and filled by an IFindZustandByArtikel
 * request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class ZustandListView : ServiceListRequestListViewModel<Zustand, ZustandViewModel, IFindZustandByArtikel>
    {
        public ZustandListView(IBaseViewModelParams parameters, IFindZustandByArtikel serviceListRequest) : base(parameters, serviceListRequest)
        {
        }

        /// <summary>
        /// Because the arguments differ, the call resolves to the base two-parameter overload and
        /// does not recurse into this method.
        /// </summary>
        public void SetItems(List<ZustandViewModel> newItems)
        {
            // Replaces the items instead of appending to them.
            this.SetItems(newItems, append: false);
        }
    }
}
