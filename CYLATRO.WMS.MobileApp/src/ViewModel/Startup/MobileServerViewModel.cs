/*
 * Display item for a stored mobile server whose title is built from the server's name and URL.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class MobileServerViewModel : BaseViewModel
    {
        private MobileServer _mobileServer;

        public MobileServerViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
        }

        public string Title { get; set; }

        public MobileServer MobileServer
        {
            get => _mobileServer;
            set
            {
                // The title is rebuilt only for a changed, non-null server, so assigning null
                // keeps the old title. For example, name "A" and URL "B" give "A (B)".
                if (Set(ref _mobileServer, value) && value != null)
                {
                    Title = $"{value.Name} ({value.Url})";
                }
            }
        }
    }
}
