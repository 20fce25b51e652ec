/*
 * Constants whose string values are their own names, for the Artikelzustand texts. Each value
 * comes from nameof, so renaming a constant also renames the key it passes to the localization
 * provider, and the matching resource entry has to be renamed with it.
 */
namespace CYLATRO.WMS.MobileApp.Localization.Common
{
    /// <summary>
    /// Names of the localized texts; callers pass nameof(...) of a member to the localization provider, which looks the text up under that key.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Keys follow the ordinal order of their names, which puts this one first: it is the only
        /// key here without the Artikelzustand_ prefix.
        /// </summary>
        public const string ArtikelWithZustand_RetoureCombination_NonRetoure = nameof(ArtikelWithZustand_RetoureCombination_NonRetoure);
        public const string Artikelzustand_SelectArtikel_Kommentar_Fehlt = nameof(Artikelzustand_SelectArtikel_Kommentar_Fehlt);
        /// <summary>
        /// These three share the RetoureEinzelnAlert stem and give one alert its title and its All
        /// and Cancel texts.
        /// </summary>
        public const string Artikelzustand_SelectArtikel_RetoureEinzelnAlert_All = nameof(Artikelzustand_SelectArtikel_RetoureEinzelnAlert_All);
        public const string Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Cancel = nameof(Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Cancel);
        public const string Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Title = nameof(Artikelzustand_SelectArtikel_RetoureEinzelnAlert_Title);
        public const string Artikelzustand_SelectArtikel_Title = nameof(Artikelzustand_SelectArtikel_Title);
        public const string Artikelzustand_SelectLagerPlatz_LagerPlatz = nameof(Artikelzustand_SelectLagerPlatz_LagerPlatz);
        public const string Artikelzustand_SelectLagerPlatz_LagerPlatzNotFound = nameof(Artikelzustand_SelectLagerPlatz_LagerPlatzNotFound);
        public const string Artikelzustand_SelectLagerPlatz_Submit_Button_Title = nameof(Artikelzustand_SelectLagerPlatz_Submit_Button_Title);
        public const string Artikelzustand_SelectLagerPlatz_Title = nameof(Artikelzustand_SelectLagerPlatz_Title);
        public const string Artikelzustand_SelectZusnad_CurrendZustand = nameof(Artikelzustand_SelectZusnad_CurrendZustand);
        public const string Artikelzustand_SelectZustandList_Title = nameof(Artikelzustand_SelectZustandList_Title);
        public const string Artikelzustand_SelectZustand_Title = nameof(Artikelzustand_SelectZustand_Title);
    }
}
