namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Gibt an an welche Konstanten eine BuchungSuccessBroadcast Nachricht über verschickt werden soll
    /// </summary>
    public enum BuchungSuccessBroadcastOption
    {
        /// <summary>
        /// Nur an BuchungSuccessPostConstant versenden.
        /// </summary>
        Post,
        /// <summary>
        /// Nur an BuchungSuccessBinConstant versenden.
        /// </summary>
        Bin,
        /// <summary>
        /// An beide Konstanten versenden.
        /// </summary>
        Both
    }
}
