/*
 * Builds an ArtikelAufWarenLagerPlatzItem on top of the shared base mapping
 * MapToArtikelWithLagerbestandInfo, then copies the current and pick-list quantities and piece
 * counts, the Mhd, ChargeNummer, SubsetNumber and Dimensionen unchanged.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelAufWarenLagerPlatzItemExtensions
    {
        public static ArtikelAufWarenLagerPlatzItem Map(this MobileArtikelAufWarenLagerPlatzItem source)
        {
            var result = new ArtikelAufWarenLagerPlatzItem();
            // Applied first, so the fields set below are the values left on the result.
            result.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
            result.MengeAktuell = source.MengeAktuell;
            result.MengeAufPickliste = source.MengeAufPickliste;
            result.StueckzahlAktuell = source.StueckzahlAktuell;
            result.StueckzahlAufPickliste = source.StueckzahlAufPickliste;
            result.Mhd = source.Mhd;
            result.ChargeNummer = source.ChargeNummer;
            result.SubsetNumber = source.SubsetNumber;
            result.Dimensionen = source.Dimensionen;
            return result;
        }
    }
}
