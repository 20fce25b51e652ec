namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /// <summary>
    /// Formats quantities in the container's culture.
    /// </summary>
    public interface IMengeFormatter : ICultureInfoContainer
    {
        /// <summary>
        /// Mengenformatierung Basismethode - Übergabe einer Menge
        /// </summary>
        /// <param name="menge">Menge die Formatiert werden soll</param>
        string FormatMenge(decimal menge);

        /// <summary>
        /// Formatiert die Aktuelle Menge bezogen auf die Pickliste.
        /// Möglicher Aufruf z.b.: 1 / 5 ST (für eine aktuelle Kommissionsmenge von 1 und einer StueckzahlAufPickliste von 5)
        /// </summary>
        string FormatMengeAufPlatz(decimal mengeAktuell, decimal mengeAufPickliste);

        /// <summary>
        /// Mengenformatierung mit prozentualer Info - Übergabe einer Menge - Übergabe einer Gesamtmenge
        /// </summary>
        /// <param name="menge">Menge die Formatiert werden soll</param>
        /// <param name="mengeGesammt">Gesamtmenge auf die sich die prozentuale Berechnung bezieht</param>
        string FormatMenge(decimal menge, decimal mengeGesammt);
    }
}
