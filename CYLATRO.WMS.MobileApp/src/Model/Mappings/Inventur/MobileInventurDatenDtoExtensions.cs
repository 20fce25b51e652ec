/*
 * Maps three inventory DTO shapes into app models. Each public Map flattens the nullable
 * WarenLagerPlatzKey to its kWarenLagerPlatz number, using 0 when the key is absent.
 * Counted-article collections go through the private MapToInventurArtikel helper, which maps every
 * MobileArtikelInventurDto with its own Map extension.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Inventur
{
    public static class MobileInventurDatenDtoExtensions
    {
        public static InventurDaten Map(this MobileInventurDatenDto source)
        {
            // MhdOrChargeArtikel items go through the Artikel mappings' Map; a null list stays
            // null instead of becoming empty.
            var result = new InventurDaten
            {
                MhdOrChargeArtikel = source.MhdOrChargeArtikel?.Select(item => item.Map()).ToList(),
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                WarenLagerPlatzName = source.WarenLagerPlatzName,
                GezaehlteArtikelAufPlatz = source.GezaehlteArtikelAufPlatz?.MapToInventurArtikel()
            };
            return result;
        }

        /// <summary>
        /// Differs from the InventurDaten mapping by carrying SollMengeAufPlatz and leaving out
        /// MhdOrChargeArtikel.
        /// </summary>
        public static LagerPlatzInventurDaten Map(this MobileLagerPlatzInventurDatenDto source)
        {
            var result = new LagerPlatzInventurDaten
            {
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                WarenLagerPlatzName = source.WarenLagerPlatzName,
                GezaehlteArtikelAufPlatz = source.GezaehlteArtikelAufPlatz?.MapToInventurArtikel(),
                SollMengeAufPlatz = source.SollMengeAufPlatz
            };
            return result;
        }

        /// <summary>
        /// GezaehlteArtikelAufPlatz and ErrorArtikel pass through the same helper, so errored
        /// articles get the same ArtikelInventur shape as counted ones.
        /// </summary>
        public static SaveArtikelInventurDaten Map(this MobileSaveArtikelInventurDatenDto source)
        {
            var result = new SaveArtikelInventurDaten
            {
                VerbliebenePlaetze = source.VerbliebenePlaetze,
                GezaehlteArtikelAufPlatz = source.GezaehlteArtikelAufPlatz?.MapToInventurArtikel(),
                ErrorArtikel = source.ErrorArtikel?.MapToInventurArtikel(),
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                WarenLagerPlatzName = source.WarenLagerPlatzName
            };
            return result;
        }

        /// <summary>
        /// Has no null check of its own. Every caller reaches it through ?., so a null collection
        /// yields a null list rather than an exception. Each call builds a new List.
        /// </summary>
        private static List<ArtikelInventur> MapToInventurArtikel(this IEnumerable<MobileArtikelInventurDto> src)
        {
            return src.Select(item => item.Map()).ToList();
        }
    }
}
