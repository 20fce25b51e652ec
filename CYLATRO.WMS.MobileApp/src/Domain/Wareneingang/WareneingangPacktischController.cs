/*
 * A variant of the goods-receipt controller whose location step never opens a page: it places an
 * empty WarenLagerPlatz on the model instead. Its success handler repeats the base flow with a
 * packing-table error text and an error check that tolerates a null list.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    using CYLATRO.WMS.MobileApp.Model.Result;

    /// <summary>
    /// Provides a controller class for wareneingang process.
    /// </summary>
    public class WareneingangPacktischController : WareneingangController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WareneingangPacktischController"/> class.
        /// </summary>
        /// <param name="parameters">An instance of the controller params class</param>
        public WareneingangPacktischController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        /// <inheritdoc cref="WareneingangController.CurrentWareneingang_OnEinlagerungSucceeded" />
        protected override void CurrentWareneingang_OnEinlagerungSucceeded()
        {
            var einlagerungsResult = this.CurrentWareneingang?.EinlagerungServiceRequest?.Result;

            if (einlagerungsResult == null)
            {
                return;
            }

            // Because of the null-conditional, a null error list counts as no errors, so the
            // booking takes the success path and the model is reset.
            if (einlagerungsResult.FehlerBeiArtikelEingabe?.Count > 0)
            {
                this.BroadcastBuchungError(einlagerungsResult, "Wareneingang_Einlagerung_Packtisch_FehlerBeimBuchen");
            }
            else
            {
                if (einlagerungsResult.ErfolgreichGebuchtesPaket != null)
                {
                    this.BroadcastBuchungSuccessPaket(einlagerungsResult, "StockIn_Success_Paket", "StockIn_Success_Speech_Paket");
                }
                else
                {
                    this.BroadcastBuchungSuccess(einlagerungsResult, "StockIn_Success", "StockIn_Success_Speech");
                }

                // The reset order matches the base controller: model, then article view model,
                // then the article page.
                this.CurrentWareneingang.ResetAfterEinlagerung();

                this.SelectArtikelViewModel.Reset();

                if (this.NavigationService.GetCurrentViewModelId() == this.SelectArtikelPageId)
                {
                    this.SelectArtikelViewModel.OnDisappearing();
                    this.SelectArtikelViewModel.OnAppearing();
                }
                else
                {
                    this.NavigationService.GoBackTo(this.SelectArtikelPageId);
                }
            }
        }

        /// <summary>
        /// Navigates to the select warenlagerplatz page.
        /// </summary>
        protected override void NavigateToSelectLagerPlatz()
        {
            // This replaces the base's default-key check and page: a location with no properties
            // set is assigned, and no navigation happens.
            this.CurrentWareneingang.LagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz();
        }
    }
}
