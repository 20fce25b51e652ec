/*
 * Converts a transfer object into the app's article-on-place item. The shared article and stock
 * data are copied first, then condition, return, reason, comment, quantity, Mhd and charge fields.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;

public static class MobileArtikelWithZustandAufWarenLagerPlatzItemExtensions
{
    public static ArtikelWithZustandAufWarenLagerPlatzItem Map(this MobileArtikelWithZustandAufWarenLagerPlatzItem source)
    {
        var mappedData = new ArtikelWithZustandAufWarenLagerPlatzItem();
        // Runs before the field copies, so wherever the base copy also sets one of these fields,
        // the value assigned below wins.
        mappedData.AssignValuesFrom(source.MapToArtikelWithLagerbestandInfo());
        // A null ArtikelZustand yields null instead of a mapped condition.
        mappedData.ArtikelZustand = source.ArtikelZustand?.Map();
        mappedData.RetourePosition = source.RetourePosition;
        mappedData.RetoureNummer = source.RetoureNummer;
        mappedData.Grund = source.Grund;
        mappedData.GrundKommentar = source.GrundKommentar;
        mappedData.ZustandKommentar = source.ZustandKommentar;
        mappedData.MengeAktuell = source.MengeAktuell;
        mappedData.Mhd = source.Mhd;
        mappedData.ChargeNummer = source.ChargeNummer;
        return mappedData;
    }
}
