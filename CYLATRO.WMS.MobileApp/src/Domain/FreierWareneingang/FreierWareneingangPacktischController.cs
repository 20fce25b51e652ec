/*
 * Variant of the free goods receipt for the packing table. It skips storage-place selection by
 * assigning an empty WarenLagerPlatz, and it reports stock-in results with its own localization
 * keys. Supplier, order and article handling are inherited unchanged from
 * FreierWareneingangController.
 */
#nullable disable

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{

  public class FreierWareneingangPacktischController: FreierWareneingangController
  {
    public FreierWareneingangPacktischController(IProcessControllerParams parameters, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.ICompleteBestellungenServiceRequest completeBestellungenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.IFindOffeneBestellungenServiceRequest findOffeneBestellungenServiceRequest) : base(parameters, completeBestellungenServiceRequest, findOffeneBestellungenServiceRequest)
    {
    }



    /// <summary>
    /// Overrides the base choice between the configured default place and the selection page. It
    /// always assigns a new WarenLagerPlatz whose Key keeps its default value, and opens no page.
    /// </summary>
    protected override void NavigateToSelectLagerPlatz()
    {
      CurrentWareneingang.LagerPlatz = new WarenLagerPlatz();
    }

    /// <summary>
    /// Follows the same steps as the base handler, an error broadcast on article input errors or
    /// else a success broadcast, reset and return to the article page. Only the localization keys
    /// of the messages differ.
    /// </summary>
    protected override void EinlagerungServiceRequest_OnSucceeded()
    {
      FreierWareneingangResult einlagerungResult = CurrentWareneingang?.EinlagerungServiceRequest?.Result;

      if (einlagerungResult == null)
      {
        return;
      }

      if (einlagerungResult.FehlerBeiArtikelEingabe?.Count > 0)
      {
        BroadcastBuchungError(einlagerungResult, "FreierWareneingang_Einlagerung_Packtisch_FehlerBeimBuchen");
        return;
      }

      BroadcastBuchungSuccess((EinlagerungResult)einlagerungResult, "Wareneingang_Einlagerung_Success", "Wareneingang_Einlagerung_Success_Speech");

      CurrentWareneingang!.ResetAfterEinlagerung();
      SelectArtikelViewModel!.Reset();

      if (NavigationService.GetCurrentViewModelId() == SelectArtikelPageId)
      {
        SelectArtikelViewModel.OnDisappearing();
        SelectArtikelViewModel.OnAppearing();
      }
      else
      {
        NavigationService.GoBackTo(SelectArtikelPageId);
      }
    }

  }
}
