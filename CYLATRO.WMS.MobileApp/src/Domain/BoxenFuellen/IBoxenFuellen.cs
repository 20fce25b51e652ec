/*
 * Declares the state and steps of filling boxes: settable box data and article info, read-only
 * service requests for filling, selecting boxes and deleting, and methods that report a finished
 * fill or a box selection.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
    /// <summary>
    /// Enthält Informationen für die Boxen füllen Workflows
    /// </summary>
    public interface IBoxenFuellen : IDomainModel, INotifyPropertyChanged, ILoadedArtikelContainer<BoxenFuellenItem>
    {
        BoxenFuellenDaten BoxenFuellenDaten { get; set; }
        BoxenFuellenArtikelInfo BoxenFuellenArtikelInfo { get; set; }
        /// <summary>
        /// These three service requests are getter-only, so callers use them but cannot replace
        /// them through this contract.
        /// </summary>
        IFuelleBoxServiceRequest FuelleBoxServiceRequest { get; }
        ISelectBoxServiceRequest SelectBoxServiceRequest { get; }
        IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }
        string LastFilledBoxId { get; set; }

        void FuelleBoxFinished();
        void BoxSelected();
        /// <summary>
        /// Looks up the box item that matches the given booking info with article key.
        /// </summary>
        BoxenFuellenItem FindBoxenFuellenItem(WarenBuchungArtikelInfoWithArtikelKey artikelInfo);
        void ResetPicklistenSettings();
    }
}
