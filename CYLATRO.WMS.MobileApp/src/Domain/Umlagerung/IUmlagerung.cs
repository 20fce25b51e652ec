/*
 * Declares relocation of articles from a source to a target location, generic over the booking
 * info type. It combines the article list and AutoStore booking contracts with single-article and
 * whole-place relocation, each through a read-only service request.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    public interface IUmlagerung<TArtikelInfo> : IDomainModel, INotifyPropertyChanged, IArtikelListDomain<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>, IAutoStoreWarenBuchungDomain
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        /// <summary>
        /// Raised when the whole place is selected for relocation.
        /// </summary>
        event Action OnKompletterPlatzSelected;
        WarenLagerPlatz QuellLagerPlatz { get; set; }
        WarenLagerPlatz ZielLagerPlatz { get; set; }
        string Comment { get; set; }
        bool KompletterPlatzEnabled { get; }
        IUmlagerungServiceRequest UmlagerungServiceRequest { get; }
        IPlatzUmlagerungServiceRequest PlatzUmlagerungServiceRequest { get; }

        void KompletterPlatz();
        void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz);
        void ArtikelAufQuellPlatzEmpty();
        /// <summary>
        /// The flag decides whether the source location is reset as well.
        /// </summary>
        void ResetAfterUmlagerung(bool resetQuellLagerPlatz);
        void SetQuellLagerplatz(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel, WarenLagerPlatz warenLagerPlatz);
    }
}
