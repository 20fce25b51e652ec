/*
 * Feature flags with fixed, non-sequential numeric values; no flag is 0, so default(FeatureFlags)
 * matches no named flag.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum FeatureFlags
    {
        ArtikelInfoByLagerplatzName = 13437,
        DeleteRetoureResult = 37182,
        ParallelPicken = 39617,
        PicklistenInBearbeitung = 52913,
        PicklistenStartenEindeutig = 59082,
        LaufendeInventur = 10791,
        TeilmengenNeuReservieren = 50972,
        Lieferavis = 59230,
        WareneingangBestellNummerSuche = 64576,
        ArtikelnummerUebernehmen = 69332,
        RoKoArtikelnummerUebernehmen = 72270
    }
}
