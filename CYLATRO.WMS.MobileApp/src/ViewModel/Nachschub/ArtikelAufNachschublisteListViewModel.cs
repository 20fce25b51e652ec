/*
 * Holds the rows of the replenishment position list as one fixed list with no paging. The
 * unfiltered and the filtered view both return the same FilteredItems collection.
 * PickArtikelSubViewModel.RefreshPositions fills that collection with a single ReplaceRange call,
 * so the list changes only when the whole collection is replaced.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Service.Requests.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System.Collections;


namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class ArtikelAufNachschublisteListViewModel : ServiceRequestListViewModel
    {
        public ArtikelAufNachschublisteListViewModel(IBaseViewModelParams parameters, IGetAllArtikelAufNachschublisteServiceRequest serviceRequest) : base(parameters, serviceRequest)
        {
            // Starts empty and keeps this instance for its whole lifetime, so bindings to
            // FilteredItems stay valid when its content is replaced.
            FilteredItems = new ObservableRangeCollection<NachschublisteInOverviewViewModel>();
        }

        public ObservableRangeCollection<NachschublisteInOverviewViewModel> FilteredItems { get; }

        public override IList GetItems()
        {
            return FilteredItems;
        }

        public override IList GetFilteredItems()
        {
            return FilteredItems;
        }

        /// <summary>
        /// Paging is off: the append command is never enabled, Append does nothing and the list
        /// never reports that it is appending.
        /// </summary>
        protected override bool IsAppendCommandEnabled()
            => false;

        protected override void Append()
        {
        }

        protected override bool IsAppendingInternal()
        {
            return false;
        }
    }
}
