namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz
{
    /// <summary>
    /// The values are fixed licence numbers from 0 to 11. New licences must take the next free
    /// number.
    /// </summary>
    public enum MobileMdeLizenz
    {
        /// <summary>
        /// Dashboard inkl. Buchungen
        /// </summary>
        Dashboard = 0,
        /// <summary>
        /// individuelle Umlagerung
        /// </summary>
        Umlagerung = 1,
        /// <summary>
        /// Sammelumlagerung von bzw. auf einen Lagerplatz / Ladenlokal (Platztyp 4 oder 8)
        /// </summary>
        SammelumlagerungPlatz = 2,
        /// <summary>
        /// Sammelumlagerung von bzw. auf ein CYLATRO-WMS-Lager (Lagertyp 0/1)
        /// </summary>
        SammelumlagerungLager = 3,
        /// <summary>
        /// Nachschub
        /// </summary>
        Nachschub = 4,
        /// <summary>
        /// Einlagerung
        /// </summary>
        Einlagerung = 5,
        /// <summary>
        /// Freier Wareneingang
        /// </summary>
        FreierWareneingang = 6,
        /// <summary>
        /// Sammelkommissionierung von Pickliste
        /// </summary>
        SammelkommissionierungPicklistenvorlage = 7,
        /// <summary>
        /// Boxen füllen
        /// </summary>
        BoxenFuellen = 8,
        /// <summary>
        /// Rollende Kommissionierung
        /// </summary>
        RollendeKommissionierung = 9,
        /// <summary>
        /// Nachschubproduktion
        /// </summary>
        Produktion = 10,

        /// <summary>
        /// Mehrstufiger Nachschub
        /// </summary>
        MultiLevelReplenishment = 11
    }
}
