/*
 * Supplies the ArtikelPage code-behind, whose constructor loads the XAML-defined layout. It also
 * has a static factory for a data template that wraps a ServiceRequestListView bound to
 * ArtikelDetails with a caller-chosen item template. A nested slide template selector picks
 * between two templates depending on whether an item holds image bytes.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.MobileApp.Shared.Xamarin.Effects;
using CYLATRO.MobileApp.Shared.Xamarin.ViewModel.Converter;
using CYLATRO.WMS.MobileApp.Miscellaneous.Prism_mod.Navigation;
using CYLATRO.WMS.MobileApp.Model.BestandUmlagerung;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControl;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Telerik.XamarinForms.Barcode;
using Telerik.XamarinForms.ImageEditor;
using Xamarin.Essentials;
using Xamarin.Forms;
using static CYLATRO.MobileApp.Shared.Xamarin.CustomControls.SlideView;
using static CYLATRO.WMS.MobileApp.Xamarin.CustomControls.ServiceRequestListView;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
	public partial class ArtikelPage : ViewModelContentPage
    {
        public ArtikelPage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Each time the template is inflated, it builds a fresh list view, so no two slides share
        /// one instance.
        /// </summary>
        private static DataTemplate CreateArtikelDetailsTemplate(DataTemplate itemTemplate)
            => new DataTemplate(() =>
            {
                var listView = new CustomControls.ServiceRequestListView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                // The path resolves against the list view's inherited binding context, so that
                // context must expose ArtikelDetails.
                listView.SetBinding(CustomControls.ServiceRequestListView.ViewModelProperty, nameof(ArtikelDetailPageViewModel.ArtikelDetails));
                // The item template is set as a fixed value rather than bound, so it stays the
                // same whatever the binding context is.
                listView.SetValue(CustomControls.ServiceRequestListView.ItemTemplateProperty, itemTemplate);
                return listView;
            });

        private class LastDataTemplateSelector : SlideDataTemplateSelector
        {
            private readonly DataTemplate _defaultTemplate;
            private readonly DataTemplate _lastTemplate;

            public LastDataTemplateSelector(DataTemplate defaultTemplate, DataTemplate lastTemplate)
                : base()
            {
                _defaultTemplate = defaultTemplate;
                _lastTemplate = lastTemplate;
            }

            /// <summary>
            /// An ImageViewModel whose Bild holds 3 bytes gets _defaultTemplate. If Bild is null,
            /// ?.Length is null and null &gt; 0 is false, so it gets _lastTemplate, as does any
            /// item that is not an ImageViewModel.
            /// </summary>
            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
                => item is ImageViewModel imageViewModel && imageViewModel.Image.Bild?.Length > 0
                ? _defaultTemplate
                : _lastTemplate;
        }
	}
}
