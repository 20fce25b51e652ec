/*
 * Extends a Telerik list view so that newly selected items are scrolled into view and, except on
 * Android, passed to the bound view model as its selected title.
 */
using System.Collections.Specialized;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdditionalInfoTitles : Telerik.XamarinForms.DataControls.RadListView
    {
        public AdditionalInfoTitles()
        {
            this.InitializeComponent();
        }

        protected override void OnSelectedItemsCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            base.OnSelectedItemsCollectionChanged(sender, e);
            // Only the first added item counts; removals or empty additions do nothing beyond the
            // base handling.
            if (e.NewItems?.Count > 0)
            {
                var selectedItem = e.NewItems[0];
                if (selectedItem == null) return;
                this.ScrollItemIntoView(selectedItem);
                if (Device.RuntimePlatform != Device.Android && this.BindingContext is AdditionalInfoViewModel model)
                {
                    // The as-cast stores null if the item is not a SlideViewTitleItem.
                    model.SelectedAdditionalInfoViewsTitle = selectedItem as SlideViewTitleItem;
                }
            }
        }
    }
}
