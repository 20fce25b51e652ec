/*
 * Keeps the box view models for the cart and lets the user mark exactly two of them. Every change
 * of an item's IsMarked and every reload of the whole list run the same recount. That recount sets
 * AreTwoBoxesMarked and narrows the visible items to the marked pair. GetMarkedBoxes hands the
 * models behind the marked items to the caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxPlatzAllInfoListViewModel : ServiceRequestItemViewModelListViewModel<BoxPlatzAllInfo, BoxPlatzAllInfoViewModel>
    {
        private bool _areTwoBoxesMarked;

        public BoxPlatzAllInfoListViewModel(
            IBaseViewModelParams parameters,
            IServiceListRequest<BoxPlatzAllInfo> serviceListRequest
        ) : base(parameters, serviceListRequest)
        { }

        public bool AreTwoBoxesMarked
        {
            get => _areTwoBoxesMarked;
            set => Set(ref _areTwoBoxesMarked, value);
        }

        /// <summary>
        /// Returns without doing anything when no list has been loaded yet.
        /// </summary>
        public void UnmarkAllBoxes()
        {
            if (Items == null)
            {
                return;
            }

            foreach (var box in Items)
            {
                box.IsMarked = false;
            }
        }

        /// <summary>
        /// Result keeps the order of Items and is an empty list when nothing is marked.
        /// </summary>
        public List<BoxPlatzAllInfo> GetMarkedBoxes()
        {
            return Items
                .Where(i => i.IsMarked)
                .Select(i => i.BoxPlatz)
                .ToList();
        }

        protected override bool IsListenToItemPropertyChangesEnabled()
        {
            return true;
        }


        /// <summary>
        /// Only IsMarked changes count here; other item properties leave the flag and the filter as
        /// they are.
        /// </summary>
        protected override void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(BoxPlatzAllInfoViewModel.IsMarked)))
            {
                MarkedItemsChanged();
            }
        }

        /// <summary>
        /// A reload can bring items that are already marked, so the count is redone after the base
        /// update.
        /// </summary>
        protected override void OnItemsChanged()
        {
            base.OnItemsChanged();

            MarkedItemsChanged();
        }

        private void MarkedItemsChanged()
        {
            var markedBoxesCount = Items.Count(i => i.IsMarked);
            // The flag is true only at exactly two marks. With three marked it is false and the
            // filter is cleared, so all boxes show again. Unmarking one of a filtered pair gives a
            // count of one, which also clears the filter.
            AreTwoBoxesMarked = markedBoxesCount == 2;

            if (AreTwoBoxesMarked)
            {
                ItemFilter = i => i.IsMarked;
            }
            else
            {
                ItemFilter = null;
            }
        }
    }
}
