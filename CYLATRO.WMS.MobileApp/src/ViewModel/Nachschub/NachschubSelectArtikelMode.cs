namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    /// <summary>
    /// Select artikel mode - either free artikel selection or fixed artikel selection.
    /// </summary>
    public enum NachschubSelectArtikelMode
    {
        /// <summary>
        /// No specific Artikel to be picked left - pick whatever you want.
        /// </summary>
        Frei,

        /// <summary>
        /// Pick specific artikel.
        /// </summary>
        Konfiguriert
    }
}
