/*
 * Chooses the display template for each search-result item from the item's runtime view-model
 * type: articles, storage places or box places each map to one settable template property. Any
 * property left unset yields null.
 */
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    public class SearchResultDataTemplateSelector : DataTemplateSelector
    {		
		public DataTemplate ArtikelTemplate { get; set; }
		public DataTemplate LagerPlatzTemplate { get; set; }
		public DataTemplate BoxPlatzTemplate { get; set; }
		
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {			
			// Checks run in order and the first matching type wins.
			if (item is ArtikelWithZustandPreviewModel)
			{
				return ArtikelTemplate;
			}
			else if (item is WarenLagerPlatzItemViewModel)
			{
				return LagerPlatzTemplate;
			}
			else if (item is BoxPlatzItemViewModel)
			{
				return BoxPlatzTemplate;
			}
			else
			{
				// Items of any other type get no template.
				return null;
			}
        }
    }
}
