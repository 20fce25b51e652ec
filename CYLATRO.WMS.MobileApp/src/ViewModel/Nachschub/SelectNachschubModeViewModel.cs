/*
 * Lets the user switch between two ways of choosing what to replenish: a configured mode backed by
 * an article-picking sub-view-model and a free mode backed by a source-place sub-view-model.
 * Changing Mode swaps the active sub-view-model, detaches the old one and attaches the new one,
 * resets it, moves focus and sets which workflow objects and print templates apply. Bluetooth
 * input always goes to whichever sub-view-model is active. On each appearance, the configured
 * entry is offered only if the shared INachschub has a current article; otherwise the page falls
 * back to the free mode. Both sub-view-models and the target-place command work on the same
 * INachschub instance.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
  public class SelectNachschubModeViewModel : AdditionalOptionsPage
  {
    private readonly INachschub _nachschub;
    /// <summary>
    /// Kept so OnAppearing can remove and re-add exactly this entry in Modes.
    /// </summary>
    private readonly string _nachschubModeText;

    private BaseViewModel _activeSubViewModel;
    /// <summary>
    /// ModeIndex casts this enum straight to and from an int, so it lines up with Modes only while
    /// the enum values match the list positions.
    /// </summary>
    private NachschubSelectArtikelMode _mode;

    public SelectNachschubModeViewModel(IPageViewModelParams parameters, INachschub nachschub)
      : base(parameters, null, null)
    {
      _nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));
      DoPlayReadySoundOnAppearing = true;

      Title = LocalizationProvider.Localize("Nachschub_SelectArtikel_Title");
      var nachschubModeFreiText = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_Mode_Frei");
      _nachschubModeText = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_Mode_Konfiguriert");

      ZielplatzButtonText = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_ZielplatzButton");

      PickArtikelSubViewModel = CreateViewModel<PickArtikelSubViewModel>(_nachschub);
      SelectQuellPlatzSubViewModel = CreateViewModel<SelectQuellPlatzSubViewModel>(_nachschub);

      // The free entry sits at position 0 and the configured entry at position 1. OnAppearing
      // re-appends the configured entry at the end, which keeps this order.
      Modes = new ObservableCollection<string> { nachschubModeFreiText, _nachschubModeText };
      // This goes through the property setter so the first sub-view-model is chosen and reset.
      // That only happens if the value differs from the current _mode, because Set reports no
      // change otherwise.
      Mode = NachschubSelectArtikelMode.Konfiguriert;

      // The command's enabled check reads UmgelagerteMenge, so the target-place button works only
      // after a positive quantity has been moved.
      ZielplatzCommand = CreateCommand(Zielplatz, IsZielplatzButtonEnabled, nameof(ZielplatzCommand));
    }

    public ObservableCollection<string> Modes { get; }
    public string ZielplatzButtonText { get; }
    public RelayCommand ZielplatzCommand { get; }

    public PickArtikelSubViewModel PickArtikelSubViewModel { get; }
    public SelectQuellPlatzSubViewModel SelectQuellPlatzSubViewModel { get; }

    public NachschubSelectArtikelMode Mode
    {
      get { return _mode; }
      private set
      {
        // On a real change, the dependent flags are notified and the matching sub-view-model
        // becomes active. Reset is then called on the newly active one, so each switch starts it
        // from scratch.
        if (Set(ref _mode, value))
        {
          OnPropertyChanged(nameof(IsModeKonfiguriert));
          OnPropertyChanged(nameof(IsModeFrei));
          ActiveSubViewModel = _mode == NachschubSelectArtikelMode.Konfiguriert ? PickArtikelSubViewModel : SelectQuellPlatzSubViewModel;
          _activeSubViewModel?.Reset();
        }
      }
    }

    public bool IsModeKonfiguriert => _mode == NachschubSelectArtikelMode.Konfiguriert;
    public bool IsModeFrei => _mode == NachschubSelectArtikelMode.Frei;

    public int ModeIndex
    {
      get { return (int)Mode; }
      set { Mode = (NachschubSelectArtikelMode)value; }
    }

    public BaseViewModel ActiveSubViewModel
    {
      get { return _activeSubViewModel; }
      private set
      {
        // This guard avoids detaching and re-attaching the same instance. The old sub-view-model
        // is removed before the new one is added, so only one is attached through this setter at a
        // time.
        if (!ReferenceEquals(_activeSubViewModel, value))
        {
          if (_activeSubViewModel != null)
          {
            RemoveSubViewModel(_activeSubViewModel);
          }

          _activeSubViewModel = value;

          if (_activeSubViewModel != null)
          {
            AddSubViewModel(_activeSubViewModel);

            // Any non-null value that is not the article sub-view-model is treated as the
            // source-place view.
            if (_activeSubViewModel is PickArtikelSubViewModel)
            {
              ChangeToPickArtikelSubView();
            }
            else
            {
              ChangeToSelectQuellPlatzSubView();
            }
          }
        }
      }
    }

    protected override void HandleBluetoothInputInMainThread(string input)
    {
      _activeSubViewModel?.HandleBluetoothInput(input);
    }

    protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
    {
      // In free mode this returns null whatever workflowObjectId is asked for.
      return ActiveSubViewModel is PickArtikelSubViewModel ? _nachschub?.CurrendArtikel : null;
    }

    protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
    {
      if (ActiveSubViewModel is PickArtikelSubViewModel)
      {
        switch (mobileVorlagensetTyp)
        {
          case VorlagensetTyp.ArtikelEtikett:
            return _nachschub?.CurrendArtikel;
          case VorlagensetTyp.LagerplatzEtikett:
            var warenLagerPlatzKey = _nachschub?.CurrendArtikel?.WarenLagerPlatzKey;
            // With no current article or no place key, this returns a KeyObject built from 0
            // rather than null.
            return new KeyObject(warenLagerPlatzKey ?? default(int));
        }
      }

      return null;
    }

    protected override void OnAppearing(bool isPushed)
    {
      base.OnAppearing(isPushed);

      // Returning with an article while Modes holds only the free entry re-adds the configured
      // entry. Returning without an article while both entries exist removes it and forces Frei,
      // which swaps in the source-place sub-view.
      if (_nachschub.CurrendArtikel != null)
      {
        if (Modes.Count == 1)
        {
          Modes.Add(_nachschubModeText);
        }
      }
      else
      {
        if (Modes.Count > 1)
        {
          Modes.Remove(_nachschubModeText);
          Mode = NachschubSelectArtikelMode.Frei;
        }
      }
    }

    private bool IsZielplatzButtonEnabled()
    {
      return _nachschub.UmgelagerteMenge > 0;
    }

    private void Zielplatz()
    {
      _nachschub.ZielplatzRequested();
    }

    private void ChangeToPickArtikelSubView()
    {
      // In article mode, the page exposes the Artikel workflow object and both the article and
      // storage-place label templates. The source-place mode below clears both.
      DesiredFocusIdentifier = PickArtikelSubViewModel.ArtikelEingabe.DesiredFocusIdentifier;
      SetObjectKeys(new[] { WorkflowObjectId.Artikel }, new[] { VorlagensetTyp.ArtikelEtikett, VorlagensetTyp.LagerplatzEtikett });
    }

    private void ChangeToSelectQuellPlatzSubView()
    {
      DesiredFocusIdentifier = SelectQuellPlatzSubViewModel.DesiredFocusIdentifier;
      SetObjectKeys(null, null);
    }
  }
}
