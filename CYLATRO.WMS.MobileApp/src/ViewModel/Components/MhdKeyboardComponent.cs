namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Enum for specifying if labeling the day, month or year button
    /// </summary>
    public enum MhdKeyboardComponent
    {
        /// <summary>
        /// Day, Month and Year pick which part of the MHD date a keyboard button labels.
        /// </summary>
        Day, Month, Year
    }
}
