namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Chooses where separators are drawn between the items of a grouped list; the member comments
    /// give the rule for each value.
    /// </summary>
    public enum GroupedSeparatorVisibility
    {
        /// <summary>
        /// Default, shows border for all but the "last" item in its group.
        /// </summary>
        BetweenAllItems,

        /// <summary>
        /// shows border for all but the "last" item in its group.
        /// Sets Background of container color to ensure boarder in grouped list.
        /// </summary>
        WithBackground,

        /// <summary>
        /// Shows all borders but at first and last of group. projected first is not detectable in the frontend.
        /// </summary>
        BetweenGroupItems,

        /// <summary>
        /// Does not show any border
        /// </summary>
        None,

        /// <summary>
        /// Android: only the first item of a group (and a collapsed group header) gets the separator shape.
        /// </summary>
        Top,

        /// <summary>
        /// Android: only the last item of a group (and a collapsed group header) gets the separator shape.
        /// </summary>
        Bottom
    }
}
