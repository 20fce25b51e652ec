namespace CYLATRO.WMS.MobileApp.Resources.Strings
{
    /// <summary>
    /// Names of the localized texts; callers pass nameof(...) of a member to the localization provider, which looks the text up under that key.
    /// </summary>
    public static class Strings
    {
        public const string Plusbuchung_Success = nameof(Plusbuchung_Success);
        public const string Plusbuchung_Success_Speech = nameof(Plusbuchung_Success_Speech);
    }
}
