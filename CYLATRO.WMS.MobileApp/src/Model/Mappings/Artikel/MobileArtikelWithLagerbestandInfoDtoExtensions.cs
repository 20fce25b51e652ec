/*
 * Holds the shared base step used by the item, Auftrag, Bestellung, Inventur and warehoused
 * mappings: MobileArtikelWithZustandDtoExtensions.Map runs first, then Faktor and the stock flags
 * are copied. The two methods set the same eight fields and differ only in their result type:
 * ArtikelWithZustand for the mappings that build on it, and Artikel for plain use.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelWithLagerbestandInfoDtoExtensions
    {
        public static ArtikelWithZustand MapToArtikelWithLagerbestandInfo(this MobileArtikelWithLagerbestandInfoDto source)
        {
            var result = new ArtikelWithZustand();
            // The Zustand mapping is applied first, so the flag and Faktor assignments below are
            // the values left on the result.
            result.AssignValuesFrom(MobileArtikelWithZustandDtoExtensions.Map(source));
            result.IsChargeArtikel = source.IsChargeArtikel;
            result.IsMhdArtikel = source.IsMhdArtikel;
            result.Aktiv = source.Aktiv;
            result.Faktor = source.Faktor;
            result.IsTeilbar = source.IsTeilbar;
            result.IsLagerArtikel = source.IsLagerArtikel;
            result.IsSeriennummerverfolgung = source.IsSeriennummerverfolgung;
            result.IsTeilmengenArtikel = source.IsTeilmengenArtikel;
            return result;
        }

        /// <summary>
        /// Sets the same fields as MapToArtikelWithLagerbestandInfo, but into an Artikel; a field
        /// added to one method also has to be added to the other, or the two results will differ.
        /// </summary>
        public static Model.Artikel.Artikel MapToArtikel(this MobileArtikelWithLagerbestandInfoDto source)
        {
            var result = new Model.Artikel.Artikel();
            result.AssignValuesFrom(MobileArtikelWithZustandDtoExtensions.Map(source));
            result.IsChargeArtikel = source.IsChargeArtikel;
            result.IsMhdArtikel = source.IsMhdArtikel;
            result.Aktiv = source.Aktiv;
            result.Faktor = source.Faktor;
            result.IsTeilbar = source.IsTeilbar;
            result.IsLagerArtikel = source.IsLagerArtikel;
            result.IsSeriennummerverfolgung = source.IsSeriennummerverfolgung;
            result.IsTeilmengenArtikel = source.IsTeilmengenArtikel;
            return result;
        }
    }
}
