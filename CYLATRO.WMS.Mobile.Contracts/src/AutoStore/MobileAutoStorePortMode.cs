namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    /// <summary>
    /// Aktueller Modus eines AutoStore-Port. Genaue Bedeutung von Werten entsprechend API-Doku.
    /// </summary>
    public enum MobileAutoStorePortMode
    {
        /// <summary>
        /// Keine gültige Rückgabe
        /// </summary>
        Unbekannt,

        /// <summary>
        /// Nur Boxenanforderung ist zulässig
        /// </summary>
        Offen,

        /// <summary>
        /// Nur Einlagerung ist zulässig
        /// </summary>
        Einlagern,

        /// <summary>
        /// Sowohl Auslagerungsanforderungen als auch Einlagerungen sind möglich
        /// </summary>
        Auto,

        /// <summary>
        /// Weder Boxenanforderung noch Einlagerung sind zulässig
        /// </summary>
        Geschlossen
    }
}
