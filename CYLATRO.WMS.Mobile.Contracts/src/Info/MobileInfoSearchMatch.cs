namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info
{
    /// <summary>
    /// Gibt an wie Suchwert gematcht werden soll
    /// </summary>
    public enum MobileInfoSearchMatch
    {
        /// <summary>
        /// Suchwert muss exakt im Feld vorkommen
        /// </summary>
        Exact,
        /// <summary>
        /// Suchwert muss selbst enthalten, d.h. bei z.B. exakter Suche nach Kundennr darf vorkommen "123" aber nicht "1234"
        /// </summary>
        Like,
        /// <summary>
        /// Feldwert muss mit Suchwert beginnen
        /// </summary>
        Begins,
    }
}
