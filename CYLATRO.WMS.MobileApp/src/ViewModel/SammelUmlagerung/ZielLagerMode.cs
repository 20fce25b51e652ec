namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    /// <summary>
    /// Mode for the Zielplaetze view mode
    /// </summary>
    public enum ZielLagerMode
    {
        /// <summary>
        /// Direkt in Lagerplatz umlagern
        /// </summary>
        DirektUmlagern,
        /// <summary>
        /// In Streckenlagerplatz umlagern
        /// </summary>
        Streckenlager
    }
}
