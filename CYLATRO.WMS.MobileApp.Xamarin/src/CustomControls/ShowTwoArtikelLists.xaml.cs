/*
 * Shows two lists, each with a "show full list" label. A label is visible only when its text and
 * command are both set, and enabled only when its list has items. Changes to the bindable
 * properties reach OnPropertyChanged, which runs the matching update. OnBindingContextChanged
 * reruns all four updates once a non-null context arrives. The enabled state is recomputed right
 * away and again whenever that list's ServiceRequest raises OnSucceeded, so the label follows data
 * that loads later.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowTwoArtikelLists : ContentView
    {
        public ShowTwoArtikelLists()
        {
            // Builds the XAML elements, including ShowFirstListButtonLabel and
            // ShowSecondListButtonLabel, which the update methods write to.
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to null and binds one way; a new value makes OnPropertyChanged run
        /// UpdateFirstListViewModel.
        /// </summary>
        public static readonly BindableProperty FirstListViewModelProperty = BindableProperty.Create(
            "FirstListViewModel",
            typeof(ServiceRequestListViewModel),
            typeof(ShowTwoArtikelLists),
            default(ServiceRequestListViewModel),
            BindingMode.OneWay);

        public static readonly BindableProperty SecondListViewModelProperty = BindableProperty.Create(
            "SecondListViewModel",
            typeof(ServiceRequestListViewModel),
            typeof(ShowTwoArtikelLists),
            default(ServiceRequestListViewModel),
            BindingMode.OneWay);

        /// <summary>
        /// While this is null the first label stays hidden; when set, its Enabled flag mirrors
        /// whether the first list has items.
        /// </summary>
        public static readonly BindableProperty ShowFullFirstListCommandProperty = BindableProperty.Create(
            "ShowFullFirstListCommand",
            typeof(RelayCommand),
            typeof(ShowTwoArtikelLists),
            default(RelayCommand),
            BindingMode.OneWay);

        public static readonly BindableProperty ShowFullSecondListCommandProperty = BindableProperty.Create(
            "ShowFullSecondListCommand",
            typeof(RelayCommand),
            typeof(ShowTwoArtikelLists),
            default(RelayCommand),
            BindingMode.OneWay);

        /// <summary>
        /// Null or empty text hides the first label, whatever the command is.
        /// </summary>
        public static readonly BindableProperty ShowFullFirstListTextProperty = BindableProperty.Create(
            "ShowFullFirstListText",
            typeof(string),
            typeof(ShowTwoArtikelLists),
            default(string),
            BindingMode.OneWay);

        public static readonly BindableProperty ShowFullSecondListTextProperty = BindableProperty.Create(
            "ShowFullSecondListText",
            typeof(string),
            typeof(ShowTwoArtikelLists),
            default(string),
            BindingMode.OneWay);

        public ServiceRequestListViewModel FirstListViewModel
        {
            get => (ServiceRequestListViewModel)GetValue(FirstListViewModelProperty);
            set => SetValue(FirstListViewModelProperty, value);
        }

        public ServiceRequestListViewModel SecondListViewModel
        {
            get => (ServiceRequestListViewModel)GetValue(SecondListViewModelProperty);
            set => SetValue(SecondListViewModelProperty, value);
        }

        public RelayCommand ShowFullFirstListCommand
        {
            get => (RelayCommand)GetValue(ShowFullFirstListCommandProperty);
            set => SetValue(ShowFullFirstListCommandProperty, value);
        }

        public RelayCommand ShowFullSecondListCommand
        {
            get => (RelayCommand)GetValue(ShowFullSecondListCommandProperty);
            set => SetValue(ShowFullSecondListCommandProperty, value);
        }

        public string ShowFullFirstListText
        {
            get => (string)GetValue(ShowFullFirstListTextProperty);
            set => SetValue(ShowFullFirstListTextProperty, value);
        }

        public string ShowFullSecondListText
        {
            get => (string)GetValue(ShowFullSecondListTextProperty);
            set => SetValue(ShowFullSecondListTextProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Without a context nothing is updated, and the labels keep their current state.
            if (BindingContext is null)
            {
                return;
            }

            // The view model updates set the enabled state and subscribe to OnSucceeded; the
            // visibility updates follow.
            UpdateFirstListViewModel();
            UpdateSecondListViewModel();
            UpdateShowFirstListButtonVisible();
            UpdateShowSecondListButtonVisible();
        }

        /// <summary>
        /// A null FirstListViewModel only refreshes the enable state; a non-null view model must
        /// have a ServiceRequest.
        /// </summary>
        private void UpdateFirstListViewModel()
        {
            // Runs before the null check, so a null view model still disables the label.
            UpdateShowFirstListButtonEnabled();
            if (FirstListViewModel == null)
            {
                return;
            }
            // Removing before adding leaves one handler on this ServiceRequest, even though this
            // method runs from both OnBindingContextChanged and OnPropertyChanged.
            FirstListViewModel.ServiceRequest.OnSucceeded -= UpdateShowFirstListButtonEnabled;
            FirstListViewModel.ServiceRequest.OnSucceeded += UpdateShowFirstListButtonEnabled;
        }

        private void UpdateShowFirstListButtonEnabled()
        {
            // A null view model or a null GetItems result yields null, and null > 0 is false, so
            // the label is disabled. For example, 3 items give true and 0 items give false.
            bool enabled = FirstListViewModel?.GetItems()?.Count > 0;
            ShowFirstListButtonLabel.IsEnabled = enabled;
            // The command may be unset; the label is still updated.
            if (ShowFullFirstListCommand != null)
            {
                ShowFullFirstListCommand.Enabled = enabled;
            }
        }

        private void UpdateShowFirstListButtonVisible()
        {
            // Both conditions must hold. For example, an empty text with a set command stays
            // hidden, as does a set text with a null command.
            ShowFirstListButtonLabel.IsVisible =
                !string.IsNullOrEmpty(ShowFullFirstListText) &&
                ShowFullFirstListCommand != null;
        }

        /// <summary>
        /// Same one-handler rule as the first list: remove before add, and a non-null
        /// SecondListViewModel must have a ServiceRequest.
        /// </summary>
        private void UpdateSecondListViewModel()
        {
            UpdateShowSecondListButtonEnabled();
            if (SecondListViewModel == null)
            {
                return;
            }
            // Same remove-then-add step as the first list, so repeated updates do not stack
            // handlers.
            SecondListViewModel.ServiceRequest.OnSucceeded -= UpdateShowSecondListButtonEnabled;
            SecondListViewModel.ServiceRequest.OnSucceeded += UpdateShowSecondListButtonEnabled;
        }

        private void UpdateShowSecondListButtonEnabled()
        {
            // Same null-to-false rule as the first list: no view model, no items, or an empty list
            // disables the second label.
            bool enabled = SecondListViewModel?.GetItems()?.Count > 0;
            ShowSecondListButtonLabel.IsEnabled = enabled;
            if (ShowFullSecondListCommand != null)
            {
                ShowFullSecondListCommand.Enabled = enabled;
            }
        }

        private void UpdateShowSecondListButtonVisible()
        {
            // Visible only when ShowFullSecondListText is non-empty and ShowFullSecondListCommand
            // is set.
            ShowSecondListButtonLabel.IsVisible =
                !string.IsNullOrEmpty(ShowFullSecondListText) &&
                ShowFullSecondListCommand != null;
        }

        /// <summary>
        /// Each property name matches at most one branch, so each branch returns once handled;
        /// names of other properties fall through without effect.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == FirstListViewModelProperty.PropertyName)
            {
                UpdateFirstListViewModel();
                return;
            }

            if (propertyName == SecondListViewModelProperty.PropertyName)
            {
                UpdateSecondListViewModel();
                return;
            }

            // Only visibility is recomputed here; the command's Enabled flag is next set when an
            // enable update runs.
            if (propertyName == ShowFullFirstListCommandProperty.PropertyName)
            {
                UpdateShowFirstListButtonVisible();
                return;
            }

            if (propertyName == ShowFullSecondListCommandProperty.PropertyName)
            {
                UpdateShowSecondListButtonVisible();
                return;
            }

            // Text changes affect only visibility, not the enabled state.
            if (propertyName == ShowFullFirstListTextProperty.PropertyName)
            {
                UpdateShowFirstListButtonVisible();
                return;
            }

            if (propertyName == ShowFullSecondListTextProperty.PropertyName)
            {
                UpdateShowSecondListButtonVisible();
            }
        }
    }
}
