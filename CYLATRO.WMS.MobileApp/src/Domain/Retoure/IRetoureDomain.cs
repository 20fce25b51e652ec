using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;

namespace CYLATRO.WMS.MobileApp.Domain.Retoure
{
    /// <summary>
    /// Domain für das Erfassen von Retouren
    /// </summary>
    public interface IRetoureDomain : IDomainModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The order the return belongs to. Its articles are loaded through the two get-only order
        /// requests below.
        /// </summary>
        Auftrag Auftrag { get; set; }
        /// <summary>
        /// Enthält die Retourennummer der aktuellen Retoure
        /// </summary>
        Model.Auftrag.Retoure Retoure { get; set; }

        Artikel Artikel { get; set; }
        WarenBuchungArtikelInfoWithSeriennummer ArtikelInfo { get; set; }
        Zustand ArtikelZustand { get; set; }
        /// <summary>
        /// Return reason. Its free text is held separately in ReturnReasonComment.
        /// </summary>
        ReturnReason ReturnReason { get; set; }

        WarenLagerPlatz LagerPlatz { get; set; }
        string Comment { get; set; }

        IGetAllArtikelFromAuftragServiceRequest GetAllArtikelFromAuftragServiceRequest { get; }
        IGetAllArtikelFromAuftragByKeywordServiceRequest GetAllArtikelFromAuftragByKeywordServiceRequest { get; }

        /// <summary>
        /// Auswahl der ReturnReason
        /// </summary>
        string ReturnReasonComment { get; set; }
        /// <summary>
        /// Auswahl des Zustands
        /// </summary>
        string ZustandComment { get; set; }

        /// <summary>
        /// Deletes a single return position by its key, not the whole return.
        /// </summary>
        void DeleteRetourePos(int retourePosKey);
        /// <summary>
        /// Reset RetourenStatus für von null auf 1 bis 4.
        /// </summary>
        void ResetRetoureStatus(int retoureKey);
        /// <summary>
        /// Retoure and grund are optional and default to null, so a caller can set the attributes
        /// for the selected article alone.
        /// </summary>
        void SetArtikelAttribute(ArtikelWithRetourenStatus selectedArtikel, Model.Auftrag.Retoure retoure = null, ReturnReason grund = null);
    }
}
