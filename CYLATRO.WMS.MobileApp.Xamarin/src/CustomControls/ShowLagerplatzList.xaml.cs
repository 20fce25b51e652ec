/*
 * A content view that holds a bindable list view model and switches its title label style between
 * two application-level styles depending on whether the current layout is low in height.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowLagerplatzList : ContentView
    {
        /// <summary>
        /// One-way binding, so values flow from the binding source into this control only.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(ServiceRequestListViewModel), typeof(ShowLagerplatzList),
            defaultBindingMode: BindingMode.OneWay);

        public ShowLagerplatzList()
        {
            InitializeComponent();
        }

        public ServiceRequestListViewModel ViewModel
        {
            get => (ServiceRequestListViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
            try
            {
                // Any exception from the resource lookup or cast is swallowed, leaving the
                // previous title style in place.
                this.TitleLabel.TitleStyle =
                    info.IsLowHeight ? (Style)Application.Current.Resources["PlatzListTitleLabelLowHeight"] : (Style)Application.Current.Resources["PlatzListTitleLabel"];
            }
            catch (Exception ex)
            {
                // ignore
            }
        }
    }
}
