using System;
using System.Collections;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Inventur;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountArtikelPage : ViewModelContentPage
    {
        public CountArtikelPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ListView from the XAML.
            UpdateListView();
        }
        
        private BaseCountArtikelViewModel ViewModel => BindingContext as BaseCountArtikelViewModel;
        
        #region AppendList

        /// <summary>
        /// Adds a handler to the <see cref="E:ListView.ItemAppearing" />-Handler of the List.
        /// </summary>
        private void UpdateListView()
        {
            if (ListView != null)
            {
                // Removing first keeps exactly one subscription, so repeated calls never run
                // Append more than once per appearing item.
                ListView.ItemAppearing -= ListView_ItemAppearing;
                ListView.ItemAppearing += ListView_ItemAppearing;
            }
        }
        
        /// <summary>
        /// Called when an element of the List appears.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void ListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = (IList)ListView.ItemsSource;
            // Only the last item's appearance loads more; with 20 items, index 19 triggers Append.
            if (items.IndexOf(e.Item) == items.Count - 1)
                Append();
        }

        /// <summary>
        /// Appneds the list, using the appending commnd of the viewmodel.
        /// </summary>
        private void Append()
        {
            // Does nothing while BindingContext is not a BaseCountArtikelViewModel.
            ViewModel?.AppendListCommand?.ExecuteIfCan();
        }

        #endregion
    }
}
