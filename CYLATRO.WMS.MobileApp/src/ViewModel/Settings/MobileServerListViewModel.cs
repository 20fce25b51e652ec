/*
 * Lists the configured mobile servers sorted by name, with add and delete commands and a
 * connection timeout shown in seconds. While the page is visible it listens to the settings'
 * server collection and rebuilds the whole list of item view models on every change. Appearing
 * also rebuilds the list once, so changes made while the page was hidden are picked up. Selecting
 * an item is forwarded to the domain. Adds and deletes also go through the domain, which then
 * changes the collection this list watches.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MobileServerListViewModel :
        PageViewModel
    {
        private ObservableCollection<MobileServerViewModel> _mobileServers;

        public MobileServerListViewModel(
            IPageViewModelParams parameters,
            IMobileServerListDomain domainModel)
            : base(parameters)
        {
            Domain = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            Title = LocalizationProvider.Localize("MobileServerList_Title");
            AddButtonText = LocalizationProvider.Localize("MobileServerList_Add_Button_Text");
            ConnectionTimeoutTitle = LocalizationProvider.Localize("MobileServerList_ConnectionTimeout_Title");
            ConnectionTimeoutDescription = LocalizationProvider.Localize("MobileServerList_ConnectionTimeout_Description");
            DeleteTitle = LocalizationProvider.Localize("MobileServerList_Delete_Button_Text");

            AddCommand = CreateCommand(Domain.AddMobileServerToList);
            DeleteCommand = CreateCommand(Delete);
        }

        public IMobileServerListDomain Domain { get; }

        public string AddButtonText { get; }

        public string ConnectionTimeoutTitle { get; set; }

        public string ConnectionTimeoutDescription { get; set; }

        public RelayCommand AddCommand { get; }

        public string DeleteTitle { get; }

        public RelayCommand DeleteCommand { get; }

        public ObservableCollection<MobileServerViewModel> MobileServers
        {
            get
            {
                return _mobileServers;
            }
            set
            {
                Set(ref _mobileServers, value);
            }
        }

        /// <summary>
        /// The getter always returns null, so after a selection is forwarded and the change is
        /// raised, the bound list reads back no selected item. A null value only raises the change.
        /// </summary>
        public MobileServerViewModel SelectedMobileServerInList
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    Domain.SelectMobileServerInList(value.MobileServer);
                }
                OnPropertyChanged();
            }
        }

        public int ConnectionTimeoutInSeconds
        {
            get
            {
                // The settings keep milliseconds, and integer division truncates: 2500 ms shows as
                // 2 seconds, and writing 3 stores 3000 ms.
                return SettingsData.ConnectionTimeout / 1000;
            }
            set
            {
                SettingsData.ConnectionTimeout = value * 1000;
            }
        }

        /// <summary>
        /// This is the lower bound offered to the view for the seconds value.
        /// </summary>
        public int MinConnectionTimeoutInSeconds => 1;

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            if (Domain.SettingsData?.MobileServers != null)
            {
                Domain.SettingsData.MobileServers.CollectionChanged += Domain_SettingsData_MobileServers_CollectionChanged;
            }
            UpdateMobileServers();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Unsubscribing here pairs with the subscription in OnAppearing, so a hidden page does
            // not rebuild its list.
            if (Domain.SettingsData?.MobileServers != null)
            {
                Domain.SettingsData.MobileServers.CollectionChanged -= Domain_SettingsData_MobileServers_CollectionChanged;
            }
        }

        private void Domain_SettingsData_MobileServers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateMobileServers();
        }

        private void UpdateMobileServers()
        {
            // With no settings or no server collection, the list is set to null rather than to an
            // empty collection.
            if (Domain.SettingsData?.MobileServers == null)
            {
                MobileServers = null;
                return;
            }

            var newCollection = new ObservableCollection<MobileServerViewModel>();
            // The sort by Name happens on every rebuild, so added servers land in name order
            // rather than at the end.
            foreach (var s in Domain.SettingsData.MobileServers.OrderBy(x => x.Name))
            {
                var v = CreateViewModel<MobileServerViewModel>();
                v.MobileServer = s;
                newCollection.Add(v);
            }
            // The collection is replaced as a whole rather than edited in place, so the view gets
            // a single property change.
            MobileServers = newCollection;
        }

        private void Delete(object o)
        {
            // Command parameters that are not server item view models are ignored.
            if (o is MobileServerViewModel vm)
            {
                Domain.DeleteMobileServer(vm.MobileServer);
            }
        }
    }
}
