/*
 * Part of the menu page that marks it as a start page, since IsPageForStartPage returns true.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    public partial class MenuPage : ViewModelContentPage
    {
        private bool hasAlreadyAppearing = false;

        protected override bool IsPageForStartPage
        {
            get { return true; }
        }
    }
}
