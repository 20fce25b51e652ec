namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Style layout for the <see cref="MengenEingabeLayout" />
    /// </summary>
    public enum MengenEingabeLayout
    {
        /// <summary>
        /// Layout1 to Layout3 name styles only, with no meaning given here beyond their order.
        /// </summary>
        Layout1,
        Layout2,
        Layout3
    }
}
