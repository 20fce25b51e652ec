using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
    /// <summary>
    /// Stellt die Informationen rund um den freien Wareneingang zur Verfügung
    /// </summary>
    public interface IFreierWareneingang : IArtikelListDomain<Artikel, WarenBuchungArtikelInfoEinlagerung>, IBaseWareneingang
    {
        /// <summary>
        /// Key des ausgewählten Lieferanten
        /// </summary>
        int LieferantBestellungKey { get; }
        /// <summary>
        /// Nummer der ausgewählten LieferantBestellung
        /// </summary>
        string LieferantBestellungNr { get; }

        /// <summary>
        /// Abschliessen aller Positionen der ausgewählten LieferantBestellung
        /// </summary>
        Action Complete { get; set; }
        /// <summary>
        /// Abschliessen aller Positionen der ausgewählten LieferantBestellung, aber auf demselben Screen bleiben
        /// </summary>
        Action CompleteAndStayPartially { get; set; }
        /// <summary>
        /// Aktion nach Abschliessen eines einzelnen Artikels, ErfasstMenge wurde noch nicht erreicht
        /// </summary>
        Action Continue { get; set; }
        /// <summary>
        /// Nachdem die Lieferantbestellung als Abgeschlossen markiert wid, muss die Bestellung wieder ausgewählt werden
        /// </summary>
        Action NavigateBackToSelectLieferant { get; set; }

        /// <summary>
        /// Clears the selected supplier order. LieferantBestellungKey and LieferantBestellungNr
        /// have no setters, so this is the only member here that resets them.
        /// </summary>
        void ResetLieferantBestellung();
    }
}
