/*
 * Wraps one mobile server for display. Whenever a different, non-null server is assigned, it
 * derives a title from the server's name and a detail line from its URL and version.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MobileServerViewModel :
        BaseViewModel
    {
        private MobileServer _mobileServer;

        public MobileServerViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
        }

        public string Title { get; set; }

        public string Details { get; set; }

        public MobileServer MobileServer
        {
            get
            {
                return _mobileServer;
            }
            set
            {
                if (Set(ref _mobileServer, value) && value != null)
                {
                    Title = value.Name;
                    // With an empty version only the URL shows. A URL "u" with version "v" gives
                    // "u (v)".
                    Details = string.IsNullOrEmpty(value.Version) ? value.Url : $"{value.Url} ({value.Version})";
                }
            }
        }
    }
}
