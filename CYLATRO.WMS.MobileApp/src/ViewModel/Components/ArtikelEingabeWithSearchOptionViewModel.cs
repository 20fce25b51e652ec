/*
 * Extends the article entry view model with a selectable search mode that decides how a typed
 * article number is looked up. Changing SelectedSearchOption calls the OnSearchOptionChanged
 * callback. SubmitArtikel reads the current option to build a wildcard query for
 * FindArtikelServiceRequest when no article has been resolved yet.
 */
using System;
using System.Collections.ObjectModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ArtikelEingabeWithSearchOptionViewModel<TArtikel, TArtikelInfo> : ArtikelEingabeViewModel<TArtikel, TArtikelInfo>
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        public ArtikelEingabeWithSearchOptionViewModel(IBaseViewModelParams parameters, IDateTimeParser dateTimeParser, IMengeParser mengeParser, IUserState userState, IPopupService popupService)
            : base(parameters, dateTimeParser, mengeParser, userState, popupService)
        {
        }

        public ObservableCollection<EnumViewModel<SearchOptionId, ISearchOptionIdFormatter>> SearchOptionen { get; set; }

        public Action<SearchOptionId> OnSearchOptionChanged { get; set; }

        public EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> SelectedSearchOption
        {
            get => _selectedSearchOption;
            set
            {
                // Set returns true only when the value actually changed, so reselecting the same
                // option raises no callback; clearing the selection to null raises none either.
                if (Set(ref _selectedSearchOption, value) && value != null)
                {
                    _ = value.EnumValue;
                    OnSearchOptionChanged?.Invoke(value.EnumValue);
                }
            }
        }

        private EnumViewModel<SearchOptionId, ISearchOptionIdFormatter> _selectedSearchOption;

        protected override void SubmitArtikel()
        {
            // When the base class treats the typed text as an input command, it consumes it here
            // and the normal submit is skipped; the article number and the quantity are handed
            // over as setters it may fill.
            if (SubmitInputCommand(ArtikelNummer, SetArtikelNummer, q => Stueckzahl = q))
            {
                return;
            }

            // With a quantity of zero or less nothing happens: the resolved article is not used
            // and no search starts.
            if (Stueckzahl > 0)
            {
                if (ResolvedArtikel != null)
                {
                    // Artikel wurde schon ausgewählt
                    ContinueWithArtikel(ResolvedArtikel);
                }
                else
                {
                     // Without a configured search request the submit ends without any effect.
                     if (FindArtikelServiceRequest != null)
                    {
                        // Query mit Hilfe der Option zusammenstellen
                        string query;
                        // Example for ArtikelNummer "AB12": Gleich searches "AB12", Beginnt
                        // searches "AB12%", and every other option searches "%AB12%", so % marks
                        // the open ends of the match.
                        switch (SelectedSearchOption.EnumValue)
                        {
                            case  SearchOptionId.Gleich:
                                query = ArtikelNummer;
                                break;
                            case SearchOptionId.Beginnt:
                                query = ArtikelNummer + "%";
                                break;
                            default:
                                query = "%" + ArtikelNummer + "%";
                                break;
                        }
                        // The keyword is set before Refresh so the reload runs with the new query.
                        FindArtikelServiceRequest.SearchKeyword = query;
                        FindArtikelServiceRequest.Refresh();
                    }
                }
            }
        }
    }
}
