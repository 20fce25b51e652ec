namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    /// <summary>
    /// Indicating what kind of entity is searched
    /// </summary>
    public enum SearchTypeId
    {
        /// <summary>
        /// Searching Artikel
        /// </summary>
        Artikel = 0,
        /// <summary>
        /// Searching Box
        /// </summary>
        Box = 2,
        /// <summary>
        /// Searching Lagerplatz
        /// </summary>
        Lagerplatz = 1,
        /// <summary>
        /// Searching Auftrag
        /// </summary>
        Auftrag = 4,
        /// <summary>
        /// Searching Kunde
        /// </summary>
        Kunde = 3,
        /// <summary>
        /// Searching Kommentar
        /// </summary>
        LagerKommentar = 5,
        /// <summary>
        /// Searching everything
        /// </summary>
        Alles = 1000
    }
}
