/*
 * Turns the server's generic booking result into the app's WarenBuchungSuccessfull model. The
 * return booking mapper builds on this method for its shared fields.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungSuccessfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileWarenBuchungSuccessfullDtoExtensions
    {
        public static Target Map(this MobileWarenBuchungSuccessfullDto source)
        {
            return new Target
            {
                ArtikelKey = source.ArtikelKey?.kArtikel ?? 0,
                ArtikelNummer = source.ArtikelNummer,
                ArtikelName = source.ArtikelName,
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                WarenLagerPlatzName = source.WarenLagerPlatzName,
                MengeAktuell = source.MengeAktuell,
                StueckzahlAktuell = source.Stueckzahl,
                PermanentInventurPossible = source.PermanentInventurPossible
            };
        }
    }
}
