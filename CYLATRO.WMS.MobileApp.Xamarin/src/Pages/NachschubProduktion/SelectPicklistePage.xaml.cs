/*
 * Code-behind for a XAML page, compiled at build time, that builds its markup when constructed.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class SelectPicklistePage : ViewModelContentPage
    {
        public SelectPicklistePage( )
        {
            // Creates the elements declared in XAML; named elements stay null until this call
            // runs.
            this.InitializeComponent( );
        }
    }
}
