namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// The simulated server version from which each feature flag is reported; the values follow the
    /// order of ServerVersionStatus, so a higher ServerVersionStatus supports every feature at or below it.
    /// </summary>
    public static class DevelopmentVersionStatus
    {
        public const ServerVersionStatus SupportArtikelInfoByLagerplatzName = ServerVersionStatus.ArtikelInfoByLagerplatzName;
        public const ServerVersionStatus SupportDeleteOffenerAuswertung = ServerVersionStatus.DeleteRetoureResult;
        public const ServerVersionStatus SupportParallelPicking = ServerVersionStatus.ParallelPicken;
        public const ServerVersionStatus SupportPicklistenInBearbeitung = ServerVersionStatus.PicklistenInBearbeitung;
        public const ServerVersionStatus SupportTeilmengenNeuReservieren = ServerVersionStatus.TeilmengenNeuReservieren;
        public const ServerVersionStatus SupportLieferavis = ServerVersionStatus.Lieferavis;
        public const ServerVersionStatus SupportWareneingangBestellNummerSuche = ServerVersionStatus.WareneingangBestellNummerSuche;
        public const ServerVersionStatus SupportArtikelnummerUebernehmen = ServerVersionStatus.ArtikelnummerUebernehmen;
        public const ServerVersionStatus SupportRoKoArtikelnummerUebernehmen = ServerVersionStatus.RoKoArtikelnummerUebernehmen;
    }
}
