/*
 * Builds the payload for an inventory booking. Map on InventurBuchung sends its article list
 * through the list overload and its AutoStore part through the mapping from the AutoStore
 * namespace. The list overload maps each ArtikelInventur in turn with the single-item Map.
 * Nullable parts stay null at every level: a missing list, AutoStore booking or SubsetValues
 * becomes null in the DTO rather than an empty object.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="ArtikelInventur"/>.
    /// </summary>
    public static class ArtikelInventurExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileArtikelInventurDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileArtikelInventurDto Map(this CYLATRO.WMS.MobileApp.Model.Artikel.ArtikelInventur source)
        {
            // Counted and target quantities, batch and best-before data, subset data, error fields
            // and InvGezaehlt are copied unchanged. The only conversions are SubsetValues, mapped
            // when present, and Key, wrapped in an ArtikelKey.
            var result = new MobileArtikelInventurDto()
            {
                MengeAktuell = source.MengeAktuell,
                MengeSoll = source.MengeSoll,
                Mhd = source.Mhd,
                ChargeNummer = source.ChargeNummer,
                SubsetValues = source.SubsetValues?.Map(),
                SubsetDimensionen = source.SubsetDimensionen,
                SubsetNumber = source.SubsetNumber,
                ErrorRessource = source.ErrorRessource,
                ErrorText = source.ErrorText,
                IsChargeArtikel = source.IsChargeArtikel,
                IsMhdArtikel = source.IsMhdArtikel,
                Aktiv = source.Aktiv,
                Faktor = source.Faktor,
                IsTeilbar = source.IsTeilbar,
                IsLagerArtikel = source.IsLagerArtikel,
                IsSeriennummerverfolgung = source.IsSeriennummerverfolgung,
                Barcode = source.Barcode,
                Name = source.Name,
                Nummer = source.Nummer,
                ArtikelKey = new ArtikelKey(source.Key),
                InvGezaehlt = source.InvGezaehlt,
                IsTeilmengenArtikel = source.IsTeilmengenArtikel
            };

            return result;
        }

        /// <summary>
        /// Mappt das source Objekt zum Model vom Typ <see cref="List{MobileArtikelInventurDto}"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static List<MobileArtikelInventurDto> Map(this List<CYLATRO.WMS.MobileApp.Model.Artikel.ArtikelInventur> source)
        {
            // A null list gives null and an empty list gives an empty list. The elements
            // themselves are not checked, so a null entry throws inside item.Map().
            if (source == null)
            {
                return null;
            }

            // Order and count are kept: three articles give three DTOs in the same order.
            return source.Select(item => item.Map()).ToList();
        }

        /// <summary>
        /// Maps a whole inventory booking. Either part may be null, and each one is converted on
        /// its own.
        /// </summary>
        public static MobileInventurBuchungDto Map(this InventurBuchung source)
        {
            var result = new MobileInventurBuchungDto()
            {
                ArtikelList = source.ArtikelList?.Map(),
                AutoStoreWarenBuchung = source.AutoStoreWarenBuchung?.Map()
            };

            return result;
        }
    }
}
