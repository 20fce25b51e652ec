using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    /// <summary>
    /// View model interface for the <see cref="PickArtikelView" />.
    /// </summary>
    public interface IPickArtikelViewModel
    {
        /// <summary>
        /// Indicates whether the lagerplatz is a wms storage
        /// </summary>
        bool IsWmsLager { get; }

        /// <summary>
        /// View model containing the current artikel image.
        /// </summary>
        ArtikelImageViewModel ArtikelImageViewModel { get; set; }

        /// <summary>
        /// Detail items shown for the Artikel being picked. The view can observe changes to the
        /// collection.
        /// </summary>
        ObservableRangeCollection<PickDetailItemViewModel> ArtikelSpeicherListViewModel { get; }

        /// <summary>
        /// Lagerplatz to pick from, shown under LagerPlatzLabelTitle.
        /// </summary>
        string LagerPlatz { get; }

        string LagerPlatzLabelTitle { get; }

        /// <summary>
        /// First handle value, shown under FirstHandleLabelTitle.
        /// </summary>
        string FirstHandle { get; }

        string FirstHandleLabelTitle { get; }

        /// <summary>
        /// Menge, that is still required to pick for this artikel.
        /// </summary>
        string Menge { get; }

        /// <summary>
        /// Button and separator titles for the Artikel info, stock clearing, stock keeping, skip
        /// and Boxen actions, each paired with a command below.
        /// </summary>
        string ArtikelInfoTitle { get; }

        string ClearStockTitle { get; }

        string KeepStockTitle { get; }

        string SkipButtonTitle { get; }

        string BoxenButtonTitle { get; }

        /// <summary>
        /// Indicates whether the "More" button in the stock action sheet is to be displayed
        /// </summary>
        bool IsMoreButtonVisible { get; }

        /// <summary>
        /// Indicates whether the "Artikel Info" separator is to be displayed
        /// </summary>
        bool IsArtikelInfoSeparatorVisible { get; }

        /// <summary>
        /// Indicates whether the "Boxen" separator is to be displayed
        /// </summary>
        bool IsBoxenSeparatorVisible { get; }

        /// <summary>
        /// Action for the quick buttons.
        /// </summary>
        RelayCommand QuickButtonCommand { get; }

        /// <summary>
        /// Stock clearing action for when artikel is not in lagerplatz.
        /// </summary>
        RelayCommand ClearStockCommand { get; }

        /// <summary>
        /// Keeps the stock as it is, the counterpart of ClearStockCommand.
        /// </summary>
        RelayCommand KeepStockCommand { get; }

        /// <summary>
        /// Skips the current Artikel.
        /// </summary>
        RelayCommand SkipCommand { get; }

        RelayCommand BoxenCommand { get; }

        RelayCommand ArtikelInfoCommand { get; }

        /// <summary>
        /// Text showing progress through the pick.
        /// </summary>
        string ProgressText { get; }

        /// <summary>
        /// Expanders for the Lagerplatz, Artikel info and position sections.
        /// </summary>
        ExpanderViewModel LagerPlatzExpander { get; }

        ExpanderViewModel ArtikelInfoExpander { get; }

        ExpanderViewModel PositionExpander { get; }

        LagerPlatzViewModel LagerPlatzViewModel { get; }

        IArtikelEingabeViewModel ArtikelEingabeViewModel { get; }

        /// <summary>
        /// When true, the picked Menge must be confirmed before it counts.
        /// </summary>
        bool IsMengeBestaetigungspflichtig { get; }

        /// <summary>
        /// Items behind the quick buttons. QuickButtonCommand runs their action.
        /// </summary>
        List<QuickButtonViewModel> QuickButtonItems { get; }
    }
}
