/*
 * Drives the free goods-receipt flow across its pages. The user picks a supplier, then for a known
 * supplier picks one of its open orders or a new one, then articles and a storage place. The
 * FreierWareneingang model raises events that this controller turns into navigation, popups and
 * service calls, and the request results lead back to the article or supplier page. Two page ids
 * and one pending continuation are kept between calls. The event handlers and the two Select pages
 * dereference CurrentWareneingang and SelectArtikelViewModel without checks, so both must exist
 * before the matching events fire.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using SelectArtikelViewModel = CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang.SelectArtikelViewModel;
using SelectLagerPlatzViewModel = CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang.SelectLagerPlatzViewModel;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
  public class FreierWareneingangController : InboundPostProcessController
  {
    /// <summary>
    /// Separate dialog ids keep the order-request progress and the stock-in progress apart, so
    /// dismissing one does not close the other.
    /// </summary>
    private const string ProgressDialogId = "FreierWareneingangProgress";
    private const string EinlagerungProgressDialogId = "FreierWareneingangEinlagerung";
    private readonly ICompleteBestellungenServiceRequest _completeBestellungenServiceRequest;
    private readonly IFindOffeneBestellungenServiceRequest _findOffeneBestellungenServiceRequest;
    /// <summary>
    /// Set each time the supplier page is opened; GoBackTo uses it to unwind to that page.
    /// </summary>
    private Guid _selectLieferantPageId;
    /// <summary>
    /// Holds the continuation of a purchase-price prompt while its popup is open;
    /// OnEinkaufswertEnterd runs it and then clears it.
    /// </summary>
    private Action? _continueActionAfterPopupClosed;
    public FreierWareneingang? CurrentWareneingang { get; private set; }
    /// <summary>
    /// Set by NavigateToSelectArtikel; a successful stock-in compares it with the current page to
    /// decide between refreshing and going back.
    /// </summary>
    protected Guid SelectArtikelPageId { get; private set; }
    protected SelectArtikelViewModel? SelectArtikelViewModel { get; private set; }


    public FreierWareneingangController(IProcessControllerParams parameters, ICompleteBestellungenServiceRequest completeBestellungenServiceRequest, IFindOffeneBestellungenServiceRequest findOffeneBestellungenServiceRequest) : base(parameters)
    {
      _completeBestellungenServiceRequest = completeBestellungenServiceRequest ?? throw new ArgumentNullException(nameof(completeBestellungenServiceRequest));
      _findOffeneBestellungenServiceRequest = findOffeneBestellungenServiceRequest ?? throw new ArgumentNullException(nameof(findOffeneBestellungenServiceRequest));
    }


    public override void Start()
    {

      base.Start();

      // The supplier page is the entry point of the flow, opened after the base start has run.
      NavigateToSelectLieferant();
    }
    protected override void CreateDomainModel()
    {
      CurrentWareneingang = DomainModelFactory.CreateDomainModel<FreierWareneingang>();
    }

    protected override void DestroyDomainModel()
    {
      CurrentWareneingang?.Dispose();
      CurrentWareneingang = null;
    }

    protected override void RegisterEvents()
    {
      // Every handler attached here is detached in UnRegisterEvents, and the model must already be
      // created, since the null-forgiving operator skips any check.
      CurrentWareneingang!.OnArtikelSelected += CurrentWareneingang_OnArtikelSelected;
      CurrentWareneingang!.EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
      CurrentWareneingang!.EinlagerungServiceRequest.OnThrewException += EinlagerungServiceRequest_OnThrewException;
      CurrentWareneingang!.EinlagerungServiceRequest.OnIsRefreshingChanged += EinlagerungServiceRequest_OnIsRefreshingChanged;
      CurrentWareneingang!.Complete += Complete;
      CurrentWareneingang!.CompleteAndStayPartially += CompleteAndStayPartially;
      CurrentWareneingang!.Continue += Continue;
      CurrentWareneingang!.NavigateBackToSelectLieferant += NavigateBackToSelectLieferant;
      CurrentWareneingang!.OnEnterEinkaufswert += OnEnterEinkaufswert;
      CurrentWareneingang!.OnEinkaufswertEnterd += OnEinkaufswertEnterd;
      CurrentWareneingang!.OnDisplayHinweise += OnDisplayHinweise;
      _completeBestellungenServiceRequest.OnSucceeded += CompleteBestellungenServiceRequest_OnSucceeded;
      _completeBestellungenServiceRequest.OnThrewException += CompleteBestellungenServiceRequest_OnThrewException;
      _findOffeneBestellungenServiceRequest.OnSucceeded += OffeneBestellungenServiceRequest_OnSucceeded;
      _findOffeneBestellungenServiceRequest.OnThrewException += OffeneBestellungenServiceRequest_OnThrewException;
    }

    protected override void UnRegisterEvents()
    {
      CurrentWareneingang!.OnArtikelSelected -= CurrentWareneingang_OnArtikelSelected;
      CurrentWareneingang!.EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
      CurrentWareneingang!.EinlagerungServiceRequest.OnThrewException -= EinlagerungServiceRequest_OnThrewException;
      CurrentWareneingang!.EinlagerungServiceRequest.OnIsRefreshingChanged -= EinlagerungServiceRequest_OnIsRefreshingChanged;
      CurrentWareneingang!.Complete -= Complete;
      CurrentWareneingang!.CompleteAndStayPartially -= CompleteAndStayPartially;
      CurrentWareneingang!.Continue -= Continue;
      CurrentWareneingang!.NavigateBackToSelectLieferant -= NavigateBackToSelectLieferant;
      CurrentWareneingang!.OnEnterEinkaufswert -= OnEnterEinkaufswert;
      CurrentWareneingang!.OnEinkaufswertEnterd -= OnEinkaufswertEnterd;
      CurrentWareneingang!.OnDisplayHinweise -= OnDisplayHinweise;
      // Pending order requests are cancelled before their handlers are removed.
      _completeBestellungenServiceRequest.Cancel();
      _completeBestellungenServiceRequest.OnSucceeded -= CompleteBestellungenServiceRequest_OnSucceeded;
      _completeBestellungenServiceRequest.OnThrewException -= CompleteBestellungenServiceRequest_OnThrewException;
      _findOffeneBestellungenServiceRequest.Cancel();
      _findOffeneBestellungenServiceRequest.OnSucceeded -= OffeneBestellungenServiceRequest_OnSucceeded;
      _findOffeneBestellungenServiceRequest.OnThrewException -= OffeneBestellungenServiceRequest_OnThrewException;
    }
    protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
    {
      // The index selects an article from the stock-in request's Artikel collection and defaults
      // to the first.
      return CurrentWareneingang!.EinlagerungServiceRequest.Einlagerung.Artikel[index];
    }

    protected override void PostAnyway()
    {
      // Re-posts the same stock-in request with warnings ignored.
      CurrentWareneingang!.EinlagerungServiceRequest.IgnoreWarnings = true;

      CurrentWareneingang!.EinlagerungServiceRequest.Refresh();
    }
    protected virtual void EinlagerungServiceRequest_OnSucceeded()
    {

      FreierWareneingangResult? einlagerungResult = CurrentWareneingang?.EinlagerungServiceRequest?.Result;

      // With no result there is nothing to report. Any per-article input error turns the response
      // into an error broadcast with no reset, so the user's input stays.
      if (einlagerungResult == null)
      {
        return;
      }

      if (einlagerungResult.FehlerBeiArtikelEingabe?.Count > 0)
      {
        BroadcastBuchungError(einlagerungResult, "FreierWareneingang_Einlagerung_FehlerBeimBuchen");
        return;
      }

      // The success broadcast needs an EinlagerungResult; a result of another runtime type would
      // throw InvalidCastException here.
      BroadcastBuchungSuccess((EinlagerungResult)einlagerungResult, "StockIn_Success", "StockIn_Success_Speech");

      // Model and article page are reset so the next article can be booked under the same supplier
      // and order.
      CurrentWareneingang!.ResetAfterEinlagerung();
      SelectArtikelViewModel!.Reset();

      // If the article page is already showing, calling OnDisappearing and then OnAppearing makes
      // it reload its state; otherwise the stack is unwound back to it.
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

    protected virtual void NavigateToSelectLagerPlatz()
    {
      // A configured default storage place skips the selection page. For example,
      // WeWarenLagerPlatz = 12 assigns a place with Key 12 directly. Zero, a negative value or a
      // missing domain or user state opens the selection page.
      int lagerPlatzKey = AuthorizationDomain?.UserState?.Options.WeWarenLagerPlatz ?? 0;

      if (lagerPlatzKey > 0)
      {
        CurrentWareneingang!.LagerPlatz = new WarenLagerPlatz { Key = lagerPlatzKey };
      }
      else
      {
        NavigateTo("FreierWareneingang.SelectLagerPlatz", ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentWareneingang!));
      }
    }
    private void EinlagerungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
    {
      if (isRefreshing)
      {
        ProgressService.Show(EinlagerungProgressDialogId);
      }
      else
      {
        ProgressService.Dismiss(EinlagerungProgressDialogId);
      }
    }

    private void CurrentWareneingang_OnArtikelSelected()
    {
      NavigateToSelectLagerPlatz();
    }

    private void EinlagerungServiceRequest_OnThrewException(Exception obj)
    {
      ExceptionHandler.HandleException(obj);
    }

    private void NavigateToSelectLieferant()
    {
      SelectLieferantViewModel viewModel = ViewModelFactory.CreateViewModel<SelectLieferantViewModel>(CurrentWareneingang!);
      viewModel.Reset();
      // The returned page id is kept for NavigateBackToSelectLieferant.
      _selectLieferantPageId = NavigateTo("FreierWareneingang.SelectLieferant", viewModel, true);
    }
    private void NavigateToSelectArtikel()
    {
      // When the options make the delivery note mandatory, an empty or null Lieferschein stops
      // navigation with an error message.
      if (string.IsNullOrEmpty(CurrentWareneingang!.Lieferschein) && AuthorizationDomain.UserState.Options.LieferscheinEingabe == LieferscheinEingabeStatus.LieferscheinAbfragenPflicht)
      {
        TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("FreierWareneingang_Lieferschein_Missing"));
        return;
      }

      SelectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentWareneingang!);
      SelectArtikelViewModel.Reset();

      SelectArtikelPageId = NavigateTo("FreierWareneingang.SelectArtikel", SelectArtikelViewModel);
    }
    private void Continue()
    {
      // Only a supplier with a positive key is looked up for open orders. Otherwise the article
      // page opens directly, with no order chosen.
      if (CurrentWareneingang!.Lieferant.Key > 0)
      {
        ProgressService.Show(ProgressDialogId);
        _findOffeneBestellungenServiceRequest.LieferanktKey = CurrentWareneingang.Lieferant.Key;
        _findOffeneBestellungenServiceRequest.Refresh();
      }
      else
      {
        NavigateToSelectArtikel();
      }
    }

    private void Complete()
    {
      ProgressService.Show(ProgressDialogId);

      _completeBestellungenServiceRequest.LieferantenBestellungKey = (CurrentWareneingang!.LieferantBestellungKey);
      _completeBestellungenServiceRequest.Refresh();
    }
    private void CompleteAndStayPartially()
    {
      // Partial completion sends no service request; it only informs the user and returns to
      // supplier selection.
      TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("FreierWareneingang_Complete_Partially", CurrentWareneingang!.LieferantBestellungNr));
      NavigateBackToSelectLieferant();
    }
    private void CompleteBestellungenServiceRequest_OnThrewException(Exception obj)
    {
      ProgressService.Dismiss(ProgressDialogId);
      ExceptionHandler.HandleException(obj);
    }

    private void CompleteBestellungenServiceRequest_OnSucceeded()
    {
      ProgressService.Dismiss(ProgressDialogId);
      TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("FreierWareneingang_Complete", CurrentWareneingang!.LieferantBestellungNr));
      NavigateBackToSelectLieferant();
    }
    private void OffeneBestellungenServiceRequest_OnThrewException(Exception obj)
    {
      ProgressService.Dismiss(ProgressDialogId);

      // Only an exception whose exact type is NotFoundException means "no open orders" and opens
      // the article page. Subclasses and all other errors go to the exception handler.
      if (obj.GetType() == typeof(NotFoundException))
      {
        NavigateToSelectArtikel();
      }
      else
      {
        ExceptionHandler.HandleException(obj);
      }
    }

    private void OffeneBestellungenServiceRequest_OnSucceeded()
    {
      ProgressService.Dismiss(ProgressDialogId);

      // Supplier and delivery note are captured when the results arrive, and each button writes
      // these captured values back when chosen.
      Lieferant lieferant = CurrentWareneingang!.Lieferant;
      string lieferschein = CurrentWareneingang.Lieferschein;

      var buttons = new List<ActionSheetButton>();
      foreach (var bestellung in _findOffeneBestellungenServiceRequest.ResultList)
      {
        // Each open order becomes a button labelled with its number plus creation date ("d") and
        // time ("T") in the current culture's format.
        buttons.Add(new ActionSheetButton($"{bestellung.BestellNr}, {bestellung.Erstellt:d} {bestellung.Erstellt:T}", () =>
        {
          SelectBestellung(lieferant, lieferschein, bestellung.Key, bestellung.BestellNr);
        }));
      }

      // A key of 0 with no number stands for a new order and is always offered after the open
      // ones.
      buttons.Add(new ActionSheetButton(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_NewBestellung"), () =>
      {
        SelectBestellung(lieferant, lieferschein, 0, null);
      }));

      // Besides the order buttons, the sheet gets a cancel button and null for the destructive
      // button.
      ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_Title"), new ActionSheetButton(LocalizationProvider.Localize("FreierWareneingang_SelectBestellung_Cancel")), null, buttons.ToArray());
    }


    private void SelectBestellung(Lieferant lieferant, string lieferschein, int lieferantBestellungKey, string? lieferantBestellungNr)
    {
      CurrentWareneingang!.Lieferant = lieferant;
      CurrentWareneingang.Lieferschein = lieferschein;
      CurrentWareneingang.LieferantBestellungKey = lieferantBestellungKey;
      CurrentWareneingang.LieferantBestellungNr = lieferantBestellungNr;

      NavigateToSelectArtikel();
    }
    private void NavigateBackToSelectLieferant()
    {
      // The chosen order is cleared before returning, so the next supplier starts without an
      // order.
      CurrentWareneingang!.ResetLieferantBestellung();
      NavigationService.GoBackTo(_selectLieferantPageId);
    }

    private void OnEnterEinkaufswert(Action continueAction)
    {
      // With purchase-price entry enabled, the continuation waits for the popup. A second prompt
      // before the price is entered replaces the stored continuation. Without the option, the
      // continuation runs at once.
      if (AuthorizationDomain.UserState.Options.IstWeEkEingabe)
      {
        EnterEinkaufspreisViewModel viewModel = ViewModelFactory.CreateViewModel<EnterEinkaufspreisViewModel>(CurrentWareneingang!);
        PopupNavigationService.DisplayPopup("Wareneingang.Einkaufspreis", viewModel);
        _continueActionAfterPopupClosed = continueAction;
        return;
      }

      continueAction?.Invoke();
    }

    private void OnEinkaufswertEnterd(decimal ek)
    {
      // The pending continuation runs first. After that the price is written onto the article in
      // process, if there is one, and the popup is closed.
      _continueActionAfterPopupClosed?.Invoke();

      if (CurrentWareneingang!.ArtikelInProcess != null)
      {
        CurrentWareneingang.ArtikelInProcess.ArtikelInfo.EkNetto = ek;
      }

      PopupNavigationService.ClosePopup();
      _continueActionAfterPopupClosed = null;
    }

    private void OnDisplayHinweise(decimal neueMenge, Artikel artikel, Action continueAction)
    {
      // Article notes are joined with one blank line between them into a single alert, which
      // receives continueAction. An article without notes continues at once.
      if (artikel.Hinweise?.Count > 0)
      {
        string title = LocalizationProvider.Localize("FreierWareneingang_Hinweise_Title");
        string closeButtonTitle = LocalizationProvider.Localize("FreierWareneingang_Hinweise_CloseButton_Title");
        string content = string.Join(Environment.NewLine + Environment.NewLine, artikel.Hinweise.Select(h => h.Content));
        AlertService.DisplayAlert(title, content, closeButtonTitle, continueAction);
      }
      else
      {
        continueAction?.Invoke();
      }
    }
  }
}
