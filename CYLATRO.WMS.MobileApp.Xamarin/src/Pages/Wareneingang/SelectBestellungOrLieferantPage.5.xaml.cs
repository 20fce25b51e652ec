/*
 * Builds a per-item list template for supplier orders, binding each item's views to a
 * LieferantenBestellungViewModel and its nested Bestellung. The template is static and shared,
 * while its factory lambda builds fresh views for every item it realizes. Selection flows back to
 * the view model through the checkbox, and the view model's ShowOptionalInfo switches a block of
 * extra details on or off.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
	{
		/// <summary>
		/// One template instance serves the whole page class; bindings resolve against each item's
		/// binding context, not against the page.
		/// </summary>
		private static readonly DataTemplate BestellungItemTemplate = new DataTemplate(() =>
		{
			var externalWarehouseLabel = new Label { Text = "Extern" };
			// The dotted path reads through the Bestellung property, so the label shows only when
			// that order's IsExternalWarehouse is true.
			externalWarehouseLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(LieferantenBestellungViewModel.Bestellung) + ".IsExternalWarehouse");

			var selectedCheckBox = new CheckBox();
			// TwoWay makes ticking the box write back to IsSelected rather than only display it.
			selectedCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(LieferantenBestellungViewModel.IsSelected), BindingMode.TwoWay);

			var bestellNrLabel = new Label { FontAttributes = FontAttributes.Bold };
			bestellNrLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Bestellung) + ".BestellNr");

			var erstelltLabel = new Label();
			erstelltLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Erstellt));

			var firmaLabel = new Label();
			firmaLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Firma));

			var lieferdatumLabel = new Label();
			lieferdatumLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Lieferdatum));

			var statusLabel = new Label();
			statusLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Status));

			// Captions come from view model properties, while the matching numbers come from the
			// nested Bestellung.
			var bezugsAuftragCaption = new Label();
			bezugsAuftragCaption.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.BezugsAuftrag));

			var bezugsAuftragsNrLabel = new Label();
			bezugsAuftragsNrLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Bestellung) + ".BezugsAuftragsNr");

			var fremdbelegCaption = new Label();
			fremdbelegCaption.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Fremdbeleg));

			var fremdbelegNrLabel = new Label();
			fremdbelegNrLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Bestellung) + ".FremdbelegNr");

			var kommentarLabel = new Label();
			kommentarLabel.SetBinding(Label.TextProperty, nameof(LieferantenBestellungViewModel.Bestellung) + ".Kommentar");

			var optionalInfo = new StackLayout
			{
				Children =
				{
					bezugsAuftragCaption,
					bezugsAuftragsNrLabel,
					fremdbelegCaption,
					fremdbelegNrLabel,
					kommentarLabel
				}
			};
			// Hides or shows all five reference and comment labels as one group.
			optionalInfo.SetBinding(VisualElement.IsVisibleProperty, nameof(LieferantenBestellungViewModel.ShowOptionalInfo));

			return new StackLayout
			{
				Children =
				{
					new StackLayout
					{
						// Puts the checkbox, order number and external marker on one row above the
						// stacked details.
						Orientation = StackOrientation.Horizontal,
						Children = { selectedCheckBox, bestellNrLabel, externalWarehouseLabel }
					},
					erstelltLabel,
					firmaLabel,
					lieferdatumLabel,
					statusLabel,
					optionalInfo
				}
			};
		});
	}
}
