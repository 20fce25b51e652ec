using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Input for choosing an Artikel by number, with its quantity, comment, Charge, MHD and serial
    /// numbers. Stueckzahl and ArtikelId come from the subset input contract, so a parent view can
    /// read the current choice.
    /// </summary>
    public interface IArtikelEingabeViewModel : ISubsetInputViewModel
    {
        /// <summary>
        /// Triggered when a stoppen due to encounternig an artikel that is not distinct. The callback has to be called to continue posting the artikel.
        /// </summary>
        event Action<IEnumerable<Artikel>, Action<Artikel>> OnStoppedDueToNotDistinctArtikel;

        /// <summary>
        /// Barcode, SKU, Hersteller Nummer etc. (data to enter to select an Artikel)
        /// </summary>
        string ArtikelNummer { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Charge
        /// </summary>
        string Charge { get; set; }

        /// <summary>
        /// MHD
        /// </summary>
        DateTime? Mhd { get; set; }

        /// <summary>
        /// Quantity input for the chosen Artikel. When it signals it is done,
        /// SeriennummerInputFinished is the callback that reports the part as finished.
        /// </summary>
        MengenEingabeViewModel MengenEingabeViewModel { get; }

        /// <summary>
        /// Indicates if artikelkommentar is required
        /// </summary>
        bool IsCommentVisible { get; }

        /// <summary>
        /// Title that indicates that Artikelkommentar needs to be filled out.
        /// </summary>
        string CommentTitle { get; }

        /// <summary>
        /// Action to submit the current Artikel in the input.
        /// </summary>
        RelayCommand SubmitArtikelCommand { get; }

        // AnotherMhdChargeCombination Feature

        /// <summary>
        /// Title that indicates that the user can pick another MHD/Charge combination
        /// </summary>
        string MhdChargeCombinationTitle { get; }

        /// <summary>
        /// List of valid MHd/Charge combinations that this picker can suggest
        /// </summary>
        List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>> ValidMhdChargeCombinationViewModels { get; }

        /// <summary>
        /// The currently selected mhd midex
        /// </summary>
        MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> SelectedMhdChargeCombination { get; set; }

        /// <summary>
        /// Indicates whether the MHD/Charge combination picker should be visible
        /// </summary>
        bool IsMhdChargeCombinationPickerVisible { get; }

        // Charge Feature

        /// <summary>
        /// Indicates whether the Charge entry field should be visible
        /// </summary>
        bool IsChargeVisible { get; }

        /// <summary>
        /// Label title for the Charge entry field
        /// </summary>
        string ChargeTitle { get; }

        // Mhd Feature

        /// <summary>
        /// Indicates whether the Mhd entry field should be visible
        /// </summary>
        bool IsMhdVisible { get; }

        /// <summary>
        /// Label title for the Mhd entry field
        /// </summary>
        string MhdTitle { get; }

        /// <summary>
        /// Actual text showing the custom keyboard input
        /// </summary>
        string MhdText { get; }

        /// <summary>
        /// indicates if the view model is visible 
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Artikel Seriennummern
        /// </summary>
        ObservableRangeCollection<EnteredSeriennummer> Seriennummern { get; }

        /// <summary>
        /// Callback when the view model believes the part is finished (e.g. when the mengenEingabe view model sent an event)
        /// </summary>
        void SeriennummerInputFinished();
    }
}
