namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    public enum MobileServerFeatureFlags
    {
        /// <summary>
        /// Each flag is a fixed number shared between server and handheld. Changing a value breaks
        /// the feature check on clients already deployed.
        /// </summary>
        ArtikelInfoByLagerplatzName = 13437,
        DeleteRetoureResult = 37182,
        ParallelPicken = 39617,
        PicklistenInBearbeitung = 52913,
        PicklistenStartenEindeutig = 59082,
        /// <summary>
        /// Existing numbers must never be changed or reused.
        /// </summary>
        LaufendeInventur = 10791, // Pseudo-Hashwert, alter Wert für CYLATRO-WMS 1.5 FfnFullSqlHashMap.LAG_LAGERPLATZ.DATUMSYSTEMZEIT
        TeilmengenNeuReservieren = 50972, // DATUM SYSTEMZEIT vom Fix WMS-5025
        Lieferavis = 59230, // DATUM SYSTEMZEIT vom Fix WMS-5188
        WareneingangBestellNummerSuche = 64576, // DATUM SYSTEMZEIT vom Fix WMS-5236
        ArtikelnummerUebernehmen = 69332, // DATUM SYSTEMZEIT vom Fix WMS-5225
        RoKoArtikelnummerUebernehmen = 72270, // DATUM SYSTEMZEIT vom Fix WMS-5452
        PutAllItemsBox = 86005, // DATUM SYSTEMZEIT vom Fix WMS-6285
    }
}
