using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// Stellt die Informationen rund um die Sammelumlagerung zur Verfügung.
    /// </summary>
    public interface ISammelUmlagerung : IDomainModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Warenlagerplatz wo umgelagerte Artikel sich befinden
        /// </summary>
        WarenLagerPlatzWithMenge UmlagerungsPlatz { get; set; }
        /// <summary>
        /// Quell Warenlagerplatz von umgelagerten Artikel
        /// </summary>
        WarenLagerPlatz QuellLagerPlatz { get; set; }
        /// <summary>
        /// Ziel Warenlagerplatz zur Umlagerung der Artikel
        /// </summary>
        WarenLagerPlatz ZielLagerPlatz { get; set; }
        /// <summary>
        /// Fremd Warenlager zur Umlagerung der Artikel
        /// </summary>
        UmlagerungsWarenLager ZielLager { get; set; }
        /// <summary>
        /// Info der Umlagerung auf den UmlagerungsPlatz
        /// </summary>
        IUmlagerungAufUmlagerungsPlatz UmlagerungAufUmlagerungsPlatz { get; }
        /// <summary>
        /// Info der Umlagerung auf den ZielLagerPlatz
        /// </summary>
        IUmlagerungAufZielPlatz UmlagerungAufZielPlatz { get; }
        /// <summary>
        /// API-Request zum Umlagern der Artikel auf einen anderen Warenlagerplatz
        /// </summary>
        IPlatzInLagerUmlagerungServiceRequest PlatzInLagerUmlagerungServiceRequest { get; }

        /// <summary>
        /// Umlagerungskommentar
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Methode zum Umlagern einer einzelnen Warenbuchung auf dem UmlagerungsPlatz.
        /// </summary>
        /// <param name="buchungArtikel">Die zu buchende Ware</param>
        void ArtikelAufUmlagerungsplatzUmlagern(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel);
        /// <summary>
        /// Moves everything on the source place to the transfer place, not just one article.
        /// </summary>
        void KomplettenPlatzAufUmlagerungsplatzUmlagern();
        /// <summary>
        /// These two requests choose the next target: a place in the same warehouse or a different
        /// warehouse.
        /// </summary>
        void ZielplatzRequested();
        void AnderesLagerRequested();
        /// <summary>
        /// Methode zum Umlagern einer einzelnen Warenbuchung auf dem Zielladerplatz.
        /// </summary>
        /// <param name="buchungArtikel">Die zu buchende Ware</param>
        void SetFirstArtikelForZielplatz(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel);
        /// <summary>
        /// Methode zum Umlagern des gesamten UmlagerungsPlatzes auf den Zielladeplatz.
        /// </summary>
        void KomplettenPlatzAufZielPlatzUmlagern();
        /// <summary>
        /// Skips the transfer place and books straight onto the given target place.
        /// </summary>
        void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz);
        /// <summary>
        /// Moves a whole place into another warehouse. The mode decides how the stock booking is
        /// carried out.
        /// </summary>
        void KomplettenPlatzInLagerUmlagern(UmlagerungsWarenLager zielLager, LagerWarenBuchungMode mode);

        /// <summary>
        /// Called when no articles remain on the transfer place.
        /// </summary>
        void ArtikelAufUmlagerungsPlatzEmpty();
    }
}
