using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Model of the picking screen; it is disposable and must be disposed when no longer used.
    /// </summary>
    public interface IPickDomain
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged
        , IDisposable
    {
        /// <summary>
        /// Server requests for picking, deleting the list and resetting its status.
        /// </summary>
        Service.Requests.Kommissionierung.IPickArtikelServiceRequest PickArtikelServiceRequest { get; }
        Service.Requests.Kommissionierung.IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }
        Service.Requests.Kommissionierung.IResetPicklisteStatusServiceRequest ResetPicklisteStatusServiceRequest { get; }

        /// <summary>
        /// The current pick data from the server.
        /// </summary>
        PickDaten PickDaten { get; set; }

        PickArtikelInfo PickArtikelInfo { get; set; }

        /// <summary>
        /// The position being picked now.
        /// </summary>
        PicklistenPosition CurrendPickPos { get; set; }

        /// <summary>
        /// Read-only sort options; they go with every service call that reorders positions.
        /// </summary>
        PicklistenSortOptions SortOptions { get; }


        /// <summary>
        /// Creates the picking list.
        /// </summary>
        void CreatePickliste();

        /// <summary>
        /// after picking is finished we need to do some checks :
        /// IF (ALL POS done) => Show Receipt (Resect done Pos first?, because the amont of pos done are required for the Receipt)
        /// ELSE ==> call callPickDaten from API and wait at start CommissioningView
        /// </summary>
        void PickArtikelFinished();

        /// <summary>
        /// Resets the picking list settings.
        /// </summary>
        void ResetPicklistenSettings();

        /// <summary>
        /// Opens NeuReservierenView or pops NeuReservierenListe if already open
        /// </summary>
        /// <param name="platzes"> The platzes which shall be reserved </param>
        void PerformNeuReservierenListe(IEnumerable<Model.WarenLagerPlatz.WarenLagerPlatz> platzes);
        /// <summary>
        /// Swaps the bin of the current position for the bin with the given key.
        /// </summary>
        void PerformLagerplatzTauschen(int newLagerPlatzKey);

        /// <summary>
        /// Loads the picking list again.
        /// </summary>
        void ReloadPickliste();

        /// <summary>
        /// Books a shortfall; the subset number tells which subset is short.
        /// </summary>
        void Fehlmenge(string selectedSubsetNumber);

        /// <summary>
        /// Returns true if ClearStock action is available. 'Kommissionierung'
        /// </summary>
        bool ClearStockAvalible();

        /// <summary>
        /// Whether the reserve action is available.
        /// </summary>
        bool ReserveAvalible();

        /// <summary>
        /// Whether the action to skip reserving is available.
        /// </summary>
        bool DontReserveAvalible();

        
    }
}
