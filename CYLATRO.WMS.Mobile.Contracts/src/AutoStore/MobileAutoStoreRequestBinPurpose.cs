namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    /// <summary>
    /// Grund der Anforderung einer Gitterbox zur Entnahme von Artikeln
    /// </summary>
    public enum MobileAutoStoreRequestBinPurpose
    {
        /// <summary>
        /// Grund ist eine Einlagerung
        /// </summary>
        Einlagerung,

        /// <summary>
        /// Grund ist eine Inventur
        /// </summary>
        Inventur,

        /// <summary>
        /// Grund ist eine permanente Inventur
        /// </summary>
        PermanenteInventur
    }
}
