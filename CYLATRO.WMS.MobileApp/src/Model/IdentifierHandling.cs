namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Steuerung wie mit identischen Identifiern umgegangen werden soll.
    /// </summary>
    public enum IdentifierHandling
    {
        /// <summary>
        /// When identical identifiers occur, keep the first, the last or all of them.
        /// </summary>
        First,
        Last,
        All
    }
}
