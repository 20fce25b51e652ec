/*
 * Defines a compiled-XAML subclass of MengenEntry whose visual layout comes from its paired markup
 * file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEntryVertical : MengenEntry
    {
        public MengenEntryVertical()
        {
            // Loads the paired XAML, creating the declared child elements; skipping it leaves the
            // control without them.
            InitializeComponent();
        }
    }
}
