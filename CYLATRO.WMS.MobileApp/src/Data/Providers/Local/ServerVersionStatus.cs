/*
 * Members carry no explicit values, so they number from 0 in declaration order, with Standard as
 * 0. Inserting or reordering members changes every later number.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public enum ServerVersionStatus
    {
        Standard,
        LieferantenBestellungMitBezugsAuftrag,
        ArtikelInfoByLagerplatzName,
        DeleteRetoureResult,
        PickposTauschen,
        ParallelPicken,
        PicklistenInBearbeitung,
        InventurDatenOptimiert,
        TeilmengenNeuReservieren,
        Lieferavis,
        WareneingangBestellNummerSuche,
        ArtikelnummerUebernehmen,
        RoKoArtikelnummerUebernehmen,
    }
}
