namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    /// <summary>
    /// Nicht über EF gemappt, nur zur Übertragung
    /// </summary>
    public enum MobileKommissionierwagenStatus
    {
        /// <summary>
        /// Zero is the empty cart.
        /// </summary>
        Leer = 0,
        InBearbeitung = 1
    }
}
