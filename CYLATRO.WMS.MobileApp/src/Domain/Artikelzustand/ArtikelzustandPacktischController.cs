/*
 * Variant of the Artikelzustand workflow without a LagerPlatz page: an empty WarenLagerPlatz is
 * assigned, whose non-null value raises OnLagerPlatzSelected and opens the Artikel page at once,
 * with true passed to NavigateTo.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
	public class ArtikelzustandPacktischController : ArtikelzustandController
	{
		public ArtikelzustandPacktischController(IProcessControllerParams parameters) : base(parameters)
		{
		}
		
		protected override void NavigateToSelectLagerPlatz()
		{
			CurrentArtikelzustandDomain.LagerPlatz = new WarenLagerPlatz();
		}

		protected override void NavigateToSelectArtikel()
		{
			SelectArtikelViewModel.Reset();
			// Forced page clear #386104 -> go to ViewModel with forceNavigation = true
			SelectArtikelPageId = NavigateTo("Artikelzustand.SelectArtikel", SelectArtikelViewModel, true);
		}
	}
}
