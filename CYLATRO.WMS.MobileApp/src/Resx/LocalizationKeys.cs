/*
 * Constants for the picking texts whose values equal their own names through nameof. Each name
 * reads as area, then screen or alert, then element. The names are kept in ordinal order. Renaming
 * one changes the key that is looked up, so the resource entry has to change with it.
 */
namespace CYLATRO.WMS.MobileApp.Resx
{
    /// <summary>
    /// Names of the localized texts; callers pass nameof(...) of a member to the localization provider, which looks the text up under that key.
    /// </summary>
    public static class LocalizationKeys
    {
        /// <summary>
        /// Texts of one alert for a pick list that cannot be deleted: a shared title and OK text,
        /// and a message in two variants, OtherUser and SameUser.
        /// </summary>
        public const string Kommissionierung_CantDeletePicklisteAlert_OK = nameof(Kommissionierung_CantDeletePicklisteAlert_OK);
        public const string Kommissionierung_CantDeletePicklisteAlert_OtherUser_Message = nameof(Kommissionierung_CantDeletePicklisteAlert_OtherUser_Message);
        public const string Kommissionierung_CantDeletePicklisteAlert_SameUser_Message = nameof(Kommissionierung_CantDeletePicklisteAlert_SameUser_Message);
        public const string Kommissionierung_CantDeletePicklisteAlert_Title = nameof(Kommissionierung_CantDeletePicklisteAlert_Title);
        /// <summary>
        /// Confirmation alert for deleting a pick list, with Accept and Cancel texts; next to the
        /// plain message there is a RoKo_Message variant.
        /// </summary>
        public const string Kommissionierung_DeletePicklisteAlert_Accept = nameof(Kommissionierung_DeletePicklisteAlert_Accept);
        public const string Kommissionierung_DeletePicklisteAlert_Cancel = nameof(Kommissionierung_DeletePicklisteAlert_Cancel);
        public const string Kommissionierung_DeletePicklisteAlert_Message = nameof(Kommissionierung_DeletePicklisteAlert_Message);
        public const string Kommissionierung_DeletePicklisteAlert_RoKo_Message = nameof(Kommissionierung_DeletePicklisteAlert_RoKo_Message);
        public const string Kommissionierung_DeletePicklisteAlert_Title = nameof(Kommissionierung_DeletePicklisteAlert_Title);
        /// <summary>
        /// Message, OK and title texts of the NoPickliste alert.
        /// </summary>
        public const string Kommissionierung_NoPicklisteAlert_Message = nameof(Kommissionierung_NoPicklisteAlert_Message);
        public const string Kommissionierung_NoPicklisteAlert_OK = nameof(Kommissionierung_NoPicklisteAlert_OK);
        public const string Kommissionierung_NoPicklisteAlert_Title = nameof(Kommissionierung_NoPicklisteAlert_Title);
        /// <summary>
        /// This key belongs to the SelectPickliste screen of RollendeKommissionierung; ordinal
        /// order puts Pickliste before Pickwagen, so it comes first.
        /// </summary>
        public const string RollendeKommissionierung_SelectPickliste_Delete_Button_Title = nameof(RollendeKommissionierung_SelectPickliste_Delete_Button_Title);
        /// <summary>
        /// Keys of the SelectPickwagen screen, including a text for NoPickwagen and the label for
        /// the Pickwagen id.
        /// </summary>
        public const string RollendeKommissionierung_SelectPickwagen_Instruction = nameof(RollendeKommissionierung_SelectPickwagen_Instruction);
        public const string RollendeKommissionierung_SelectPickwagen_NoPickwagen = nameof(RollendeKommissionierung_SelectPickwagen_NoPickwagen);
        public const string RollendeKommissionierung_SelectPickwagen_PickwagenId = nameof(RollendeKommissionierung_SelectPickwagen_PickwagenId);
        public const string RollendeKommissionierung_SelectPickwagen_Submit_Button_Title = nameof(RollendeKommissionierung_SelectPickwagen_Submit_Button_Title);
        public const string RollendeKommissionierung_SelectPickwagen_Title = nameof(RollendeKommissionierung_SelectPickwagen_Title);
        /// <summary>
        /// SelectPickliste screen of Sammelkommissionierung; besides its own texts it carries those
        /// for selecting a Vorlage, cancelling that choice and a Vorlage that was not found.
        /// </summary>
        public const string Sammelkommissionierung_SelectPickliste_Delete_Button_Title = nameof(Sammelkommissionierung_SelectPickliste_Delete_Button_Title);
        public const string Sammelkommissionierung_SelectPickliste_Instruction = nameof(Sammelkommissionierung_SelectPickliste_Instruction);
        public const string Sammelkommissionierung_SelectPickliste_Latest_Pick = nameof(Sammelkommissionierung_SelectPickliste_Latest_Pick);
        public const string Sammelkommissionierung_SelectPickliste_Placeholder = nameof(Sammelkommissionierung_SelectPickliste_Placeholder);
        public const string Sammelkommissionierung_SelectPickliste_Select_Vorlage = nameof(Sammelkommissionierung_SelectPickliste_Select_Vorlage);
        public const string Sammelkommissionierung_SelectPickliste_Select_Vorlage_Cancel = nameof(Sammelkommissionierung_SelectPickliste_Select_Vorlage_Cancel);
        public const string Sammelkommissionierung_SelectPickliste_Submit_Button_Title = nameof(Sammelkommissionierung_SelectPickliste_Submit_Button_Title);
        public const string Sammelkommissionierung_SelectPickliste_Title = nameof(Sammelkommissionierung_SelectPickliste_Title);
        public const string Sammelkommissionierung_SelectPickliste_Vorlage_Not_Found = nameof(Sammelkommissionierung_SelectPickliste_Vorlage_Not_Found);
    }
}
