/*
 * Splits a subset of an article on a storage place. The article and place are set first, then
 * TeilmengeZuschneiden is called with the split data.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface ITeilmengenZuschnittDomain
    {
        ArtikelAufWarenLagerPlatzItem ArtikelAufPlatz { get; }
        Model.WarenLagerPlatz.WarenLagerPlatz Lagerplatz { get; set; }
        ITeilmengenZuschnittServiceRequest TeilmengenZuschnittServiceRequest { get; }

        /// <summary>
        /// Sets the article together with its place, so that a later TeilmengeZuschneiden call has
        /// both.
        /// </summary>
        void SetArtikelAufPlatz(ArtikelAufWarenLagerPlatzItem artikelAufPlatz, Model.WarenLagerPlatz.WarenLagerPlatz lagerPlatz);
        void TeilmengeZuschneiden(SubsetSplit zuschnitt);
    }
}
