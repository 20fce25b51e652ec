/*
 * Shows three replenishment list types (Fehlbestand, Nachschub, NurFehlbestand) and passes the one
 * the user picks to the shared INachschub. The entries are created once, each with -1, and later
 * appearances only refresh their counts. Each appearance also clears UmlagerungsPlatz on
 * INachschub. Picking an entry that is already in progress first asks for confirmation; a direct
 * pick or a confirmed one stores the entry's model and clears the selection.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
  public class SelectNachschubTypeViewModel : PageViewModel
  {
    private readonly INachschub _nachschub;
    private NachschublisteViewModel _selectedItem;

    public SelectNachschubTypeViewModel(IPageViewModelParams parameters, INachschub nachschub)
      : base(parameters)
    {
      _nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));
      Title = LocalizationProvider.Localize("Nachschub_SelectNachschubType_Title");

      NachschublisteViewModel = new ObservableRangeCollection<NachschublisteViewModel>();
      ListTitle = LocalizationProvider.Localize("Nachschub_SelectNachschubTypeList_Title");
    }

    public string ListTitle { get; set; }

    public ObservableRangeCollection<NachschublisteViewModel> NachschublisteViewModel { get; }

    public NachschublisteViewModel SelectedItem
    {
      get { return _selectedItem; }
      set
      {
        // OnSelectedItemChanged runs even when Set reports no change. It is also re-entered with
        // null from SelectNachschublisteType, where its null check ends the chain.
        Set(ref _selectedItem, value);
        OnSelectedItemChanged();
      }
    }

    protected override void OnAppearing(bool isPushed)
    {
      base.OnAppearing(isPushed);

      // The empty-list check makes the three entries get built only on the first appearance. Later
      // appearances call RefreshAnzahl on each existing entry instead.
      if (NachschublisteViewModel.Count == 0)
      {
        NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Nachschubliste(NachschublisteType.Fehlbestand, -1)));
        NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Nachschubliste(NachschublisteType.Nachschub, -1)));
        NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Nachschubliste(NachschublisteType.NurFehlbestand, -1)));
      }
      else
      {
        foreach (var item in NachschublisteViewModel)
        {
          item.RefreshAnzahl();
        }
      }

      _nachschub.UmlagerungsPlatz = null;
    }

    private void OnSelectedItemChanged()
    {
      if (SelectedItem != null)
      {
        if (SelectedItem.BereitsInBearbeitung)
        {
          // SelectNachschublisteType is the accept action. It reads SelectedItem again, so the
          // item must still be selected when the user confirms.
          AlertService.DisplayAlert(
            LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Title"),
            LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Text"),
            LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Accept"),
            SelectNachschublisteType,
            LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Cancel"));
        }
        else
        {
          SelectNachschublisteType();
        }
      }
    }

    private void SelectNachschublisteType()
    {
      if (SelectedItem != null)
      {
        _nachschub.SelectedNachschublisteType = SelectedItem.DefinedModel;
        // Clearing the selection lets the same entry be picked again later.
        SelectedItem = null;
      }
    }
  }
}
