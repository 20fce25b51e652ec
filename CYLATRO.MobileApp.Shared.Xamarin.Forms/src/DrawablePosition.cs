namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Index of a compound drawable of a text view, in the order the platform lists them.
    /// </summary>
    public enum DrawablePosition
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
}
