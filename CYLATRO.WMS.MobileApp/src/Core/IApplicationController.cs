/*
 * Contract for the app's main controller, which extends the shared application controller and
 * IDisposable. Most members are parameterless NavigateTo targets, one per workflow page. Several
 * have overloads that take a preselected Artikel or a storage-place item to start from. The Show
 * methods take the object to display, such as an Artikel, a WarenLagerPlatz, an Image, a BoxPlatz
 * or an Inventur. MenuViewModel exposes the menu state that the controller holds.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel;
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IApplicationController : CYLATRO.MobileApp.Shared.Core.IApplicationController, IDisposable
    {
        void NavigateToDashboard();

        void NavigateToWareneingang();

        void NavigateToFreierWareneingang();

        void NavigateToPlusbuchung();

        /// <summary>
        /// Overload of the parameterless NavigateToPlusbuchung that receives an Artikel to start
        /// from; NavigateToMinusbuchung and NavigateToUmlagerung follow the same pairing.
        /// </summary>
        void NavigateToPlusbuchung(Artikel selectedArtikel);

        void NavigateToMinusbuchung();

        void NavigateToMinusbuchung(Artikel selectedArtikel);

        void NavigateToSammelkommissionierung();

        void NavigateToArtikelzustand();

        void NavigateToBoxenFuellen();

        void NavigateToSettings();

        void NavigateToBluetoothSettings();

        void NavigateToInformationenStartPage();

        void ShowArtikelInformationen(Artikel artikel);

        void ShowArtikelAufPlatzInformationen(Artikel artikel, WarenLagerPlatz lagerPlatz);

        void ShowLagerPlatzInformationen(WarenLagerPlatz lagerPlatz);

        void ShowLagerPlatzMitArtikelInformationen(WarenLagerPlatz lagerPlatz, Artikel artikel);

        void ShowImageInformationen(Image image);

        void ShowArtikelImage(Artikel artikel);

        void ShowBoxPlatzInformationen(BoxPlatz platz);

        /// <summary>
        /// Callers that omit isPermanentInventur get false, so permanent mode must be requested
        /// explicitly.
        /// </summary>
        void ShowInventur(Inventur inventur, bool isPermanentInventur = false);

        void NavigateToRollendeKommissionierung();

        void NavigateToInventur();

        void NavigateToUmlagerung();

        void NavigateToUmlagerung(Artikel selectedArtikel);

        /// <summary>
        /// Umlagerung variant that starts from both an article-on-place booking item and its
        /// WarenLagerPlatz, instead of from an Artikel alone.
        /// </summary>
        void NavigateToUmlagerung(WarenBuchungArtikelAufWarenLagerPlatzItem artikel, WarenLagerPlatz warenLagerPlatz);

        void NavigateToEinlagerung();

        void NavigateToSammelUmlagerung();

        void NavigateToNachschub();

        void NavigateToRetoure();

        /// <summary>
        /// The OrDefault suffix implies callers still receive a string when no previous title
        /// exists.
        /// </summary>
        string GetPrevTitleOrDefault();

        void NavigateToNachschubProduktion();

        MenuViewModel MenuViewModel { get; }
    }
}
