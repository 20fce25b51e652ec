namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    /// <summary>
    /// The different options to apply on searchvalue
    /// </summary>
    public enum SearchOptionId
    {
        /// <summary>
        /// Search for equals
        /// </summary>
        Gleich = 0,
        /// <summary>
        /// Search for contains
        /// </summary>
        Enthaelt = 1,
        /// <summary>
        /// Search for begins with
        /// </summary>
        Beginnt = 2
    }
}
