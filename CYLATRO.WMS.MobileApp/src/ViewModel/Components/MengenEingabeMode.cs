namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Says how the Artikel is chosen for a quantity entry: freely from the target Lagerplatz,
    /// fixed to one Artikel, or from a given list.
    /// </summary>
    public enum MengenEingabeMode
    {
        /// <summary>
        /// For when user can freely select an Artikel from articles in target lagerplatz.
        /// </summary>
        Manual,

        /// <summary>
        /// Just an input of the menge without the ability to switch artikel.
        /// </summary>
        Locked,

        /// <summary>
        /// When there is a list of Artikel already, that the user should pick from.
        /// </summary>
        List,

        // Further names the callers use for a plain quantity input without switching the Artikel.
        Anzahl = Locked,
        Discrete = Locked
    }
}
