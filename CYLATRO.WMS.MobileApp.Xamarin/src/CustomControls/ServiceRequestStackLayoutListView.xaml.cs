/*
 * Connects this XAML layout to the shared base list control by returning its named ScrollView and
 * StackLayout elements from the base class's overridable accessors.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRequestStackLayoutListView : CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ServiceRequestStackLayoutListView
    {
        public ServiceRequestStackLayoutListView()
        {
            // This loads the XAML and assigns the named ScrollView and ListView fields, so the
            // accessors below would return null if it were skipped.
            InitializeComponent();
        }

        public override ScrollView GetScrollView()
        {
            return this.ScrollView;
        }

        public override StackLayout GetListView()
        {
            return this.ListView;
        }
    }
}
