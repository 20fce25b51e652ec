/*
 * Keeps a list of additional info views and a parallel list of slide titles in step, with one
 * shared index selecting from both. The selection can be set by view, by title or by index. The
 * view and title setters turn their argument into a position with IndexOf and pass it to the index
 * setter. That setter stores the index, unmarks the old title and raises the notifications. The
 * title getter marks the title it returns as selected, so re-reading it after a change highlights
 * the new one. The two lists are expected to be filled in matching order.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    using CYLATRO.MobileApp.Shared.Core.Model;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using System;
    using System.Collections.Generic;
    using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;
    using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

    public class AdditionalInfoViewModel : CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel
    {
        /// <summary>
        /// Shared position into both lists. It starts at 0, so the first view and title are
        /// selected as soon as the lists hold entries.
        /// </summary>
        private int _selectedAdditionalInfoViewsIndex;

        public AdditionalInfoViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
            this.AdditionalInfoViews = new ObservableRangeCollection<BaseViewModel>();
            this.AdditionalInfoTitle = new List<SlideViewTitleItem>();
        }

        /// <summary>
        ///  Invoked when the selected additional info view changes
        /// </summary>
        public Action SelectedAdditionalInfoViewChanged { get; set; }

        /// <summary>
        ///  Additional info views to display next ot the artikel info view
        /// </summary>
        public ObservableRangeCollection<BaseViewModel> AdditionalInfoViews { get; }

        /// <summary>
        ///  Title (e.g. Warehouse location) of the additional info.
        ///  Used for selecting the info
        /// </summary>
        public List<SlideViewTitleItem> AdditionalInfoTitle { get; }

        /// <summary>
        /// Currently selected view of <see cref="AdditionalInfoViews"/>
        /// </summary>
        public BaseViewModel SelectedAdditionalInfoView
        {
            get
            {
                var index = this.SelectedAdditionalInfoViewsIndex;

                // An index past the end, such as 0 while the list is still empty, yields no
                // selection rather than an exception.
                if (index >= this.AdditionalInfoViews.Count)
                {
                    return null;
                }

                return this.AdditionalInfoViews[index];
            }

            set
            {
                // IndexOf gives -1 for a view that is not in the list, and the index setter
                // ignores -1, so the selection stays as it was.
                this.SelectedAdditionalInfoViewsIndex = this.AdditionalInfoViews.IndexOf(value);
            }
        }

        /// <summary>
        /// Current index of the <see cref="AdditionalInfoViews"/>
        /// </summary>
        public int SelectedAdditionalInfoViewsIndex
        {
            get
            {
                return this._selectedAdditionalInfoViewsIndex;
            }

            set
            {
                // Negative values, such as -1 from IndexOf, are dropped without any notification.
                if (value < 0)
                {
                    return;
                }

                // Read before the index changes, so the title being left is the one unmarked
                // below.
                var selectedTitle = this.SelectedAdditionalInfoViewsTitle;

                // Set returns false when the index is unchanged; then no title is touched and no
                // event fires.
                if (!this.Set(ref this._selectedAdditionalInfoViewsIndex, value))
                {
                    return;
                }

                selectedTitle.IsSelected = false;
                // Bound views re-read the title, and the getter marks the newly indexed title as
                // selected.
                this.OnPropertyChanged(nameof(this.SelectedAdditionalInfoViewsTitle));
                this.SelectedAdditionalInfoViewChanged?.Invoke();
            }
        }

        /// <summary>
        /// Title of the selected additional info view,
        ///  based on SelectedAdditionalInfoViewsIndex
        /// </summary>
        public SlideViewTitleItem SelectedAdditionalInfoViewsTitle
        {
            get
            {
                var index = this.SelectedAdditionalInfoViewsIndex;
                if (index >= this.AdditionalInfoViews.Count)
                {
                    return null;
                }

                // Reading the title also marks it as selected, which is how the highlight moves
                // after each change.
                var title = this.AdditionalInfoTitle[index];
                title.IsSelected = true;

                return title;
            }

            set
            {
                var index = this.AdditionalInfoTitle.IndexOf(value);

                if (this.SelectedAdditionalInfoViewsIndex != index)
                {
                    this.SelectedAdditionalInfoViewsTitle.IsSelected = false;
                    this.SelectedAdditionalInfoViewsIndex = index;

                    this.OnPropertyChanged(nameof(this.SelectedAdditionalInfoViewsTitle));
                }
            }
        }
    }
}
