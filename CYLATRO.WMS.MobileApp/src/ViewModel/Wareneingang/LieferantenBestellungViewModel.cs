/*
 * Wraps one LieferantenBestellung as a selectable list item and turns its fields into localized
 * display strings once, in the constructor. The optional BezugsAuftrag, Fremdbeleg and Status
 * lines become null when the source value is blank or missing. ShowOptionalInfo is true on iOS
 * from the start; on other platforms it follows IsSelected.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    /// <summary>
    /// View model for a lieferanten bestellung item in a bestellung list.
    /// </summary>
    public partial class LieferantenBestellungViewModel : BaseViewModel
    {
        public LieferantenBestellungViewModel(
            IBaseViewModelParams parameters,
            ILieferantenBestellungStatusFormatter statusFormatter,
            IApplicationInfo applicationInfo,
            LieferantenBestellung bestellung) : base(parameters)
        {
            // Bestellung is assigned first because the localization calls below read from it.
            Bestellung = bestellung ?? throw new ArgumentNullException(nameof(bestellung));
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));

            Model = bestellung;
            Firma = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Firma", Bestellung.Lieferant);
            var erstelltStr = DateTimeFormatter.ToShortDate(Bestellung.Erstellt);
            Erstellt = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Erstellt", erstelltStr);

            var lieferdatumStr = DateTimeFormatter.ToShortDate(Bestellung.Lieferdatum);
            Lieferdatum = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Lieferdatum", lieferdatumStr);

            // Blank or whitespace-only numbers give null instead of a label with an empty value.
            // For example, a BezugsAuftragsNr of "  " gives null.
            BezugsAuftrag = string.IsNullOrWhiteSpace(Bestellung.BezugsAuftragsNr)
                ? null
                : LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_BezugsAuftrag",
                    Bestellung.BezugsAuftragsNr);

            Fremdbeleg = string.IsNullOrWhiteSpace(Bestellung.FremdbelegNr)
                ? null
                : LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Fremdbeleg",
                    Bestellung.FremdbelegNr);
            // Status is nullable. Only a present value goes through the enum formatter and then
            // into the localized label.
            Status = bestellung.Status != null
                ? LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_LieferantenBestellung_Status",
                    statusFormatter.FormatEnum(bestellung.Status.Value))
                : null;

            // On iOS the optional info is shown whatever the selection; on other platforms it
            // waits for selection.
            _showOptionalInfo = applicationInfo.GetPlatform() ==
                "iOS";
        }


        /// <summary>
        /// Indicates whether the bestellung has been selected in the ui
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The recompute runs only when Set reports that the value changed.
                if (Set(ref _isSelected, value))
                {
                    // This is the same iOS rule as in the constructor, so deselecting an item on
                    // iOS keeps the info visible.
                    ShowOptionalInfo = _isSelected || _applicationInfo.GetPlatform() == "iOS";
                }
            }
        }


        public bool ShowOptionalInfo
        {
            get => _showOptionalInfo;
            // Set raises the change notification. The constructor writes the backing field
            // directly instead.
            private set => Set(ref _showOptionalInfo, value);
        }
    }
}
