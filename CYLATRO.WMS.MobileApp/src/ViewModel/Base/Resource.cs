/*
 * Holds string constants whose values equal their own identifiers, since each is built with
 * nameof, so a key can never drift from the member that names it. Keys follow an area, page, item
 * pattern and are kept in alphabetical order: the Settings_Barcode page, one Startup key, and the
 * Umlagerung pages SelectArtikel, SelectQuellLagerPlatz and SelectZielLagerPlatzForArtikelList.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Names of the localized texts; callers pass nameof(...) of a member to the localization provider, which looks the text up under that key.
    /// </summary>
    public static class Resource
    {
        /// <summary>
        /// Because each value comes from nameof, renaming a constant also changes the key it sends
        /// to the localization provider. The matching resource entry has to be renamed with it, or
        /// the lookup for that text no longer finds it.
        /// </summary>
        public const string Settings_Barcode_CreateCapture_Failed = nameof(Settings_Barcode_CreateCapture_Failed);
        public const string Settings_Barcode_SaveBarcode_Success = nameof(Settings_Barcode_SaveBarcode_Success);
        public const string Settings_Barcode_SaveButton_Text = nameof(Settings_Barcode_SaveButton_Text);
        public const string Settings_Barcode_SaveImage_Failed = nameof(Settings_Barcode_SaveImage_Failed);
        public const string Settings_Barcode_Title = nameof(Settings_Barcode_Title);
        public const string Startup_EnterIpAdressItem_DefaultName = nameof(Startup_EnterIpAdressItem_DefaultName);
        public const string Umlagerung_SelectArtikel_ArtikelAufPlatz_Title = nameof(Umlagerung_SelectArtikel_ArtikelAufPlatz_Title);
        public const string Umlagerung_SelectArtikel_Title = nameof(Umlagerung_SelectArtikel_Title);
        /// <summary>
        /// Keys of the SelectQuellLagerPlatz page, one per text on it; the BelegtePlaetze and
        /// LagerPlatz entries each have a NotFound key next to them.
        /// </summary>
        public const string Umlagerung_SelectQuellLagerPlatz_BelegtePlaetze = nameof(Umlagerung_SelectQuellLagerPlatz_BelegtePlaetze);
        public const string Umlagerung_SelectQuellLagerPlatz_BelegterPlatzNotFound = nameof(Umlagerung_SelectQuellLagerPlatz_BelegterPlatzNotFound);
        public const string Umlagerung_SelectQuellLagerPlatz_LagerPlatz = nameof(Umlagerung_SelectQuellLagerPlatz_LagerPlatz);
        public const string Umlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound = nameof(Umlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound);
        public const string Umlagerung_SelectQuellLagerPlatz_Submit_Button_Title = nameof(Umlagerung_SelectQuellLagerPlatz_Submit_Button_Title);
        public const string Umlagerung_SelectQuellLagerPlatz_Title = nameof(Umlagerung_SelectQuellLagerPlatz_Title);
        /// <summary>
        /// Keys of the SelectZielLagerPlatzForArtikelList page. Besides the same kinds of list,
        /// NotFound, submit and title keys as the source page, it adds Comment, Instruction,
        /// Kommentar_Fehlt, LeerePlaetze and Menge.
        /// </summary>
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Comment = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Comment);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Instruction = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Instruction);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Kommentar_Fehlt = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Kommentar_Fehlt);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Menge = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Menge);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title);
        public const string Umlagerung_SelectZielLagerPlatzForArtikelList_Title = nameof(Umlagerung_SelectZielLagerPlatzForArtikelList_Title);
    }
}
