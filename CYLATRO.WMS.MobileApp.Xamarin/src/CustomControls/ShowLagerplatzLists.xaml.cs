namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using global::Xamarin.Forms;
using CYLATRO.MobileApp.Shared.Xamarin;

/// <summary>
/// Container view showing <see cref="BelegtePlaetze"/> and <see cref="LeerePlaetze"/> side by side. It is only visible while at least one of the two lists is visible.
/// </summary>
public partial class ShowLagerplatzLists : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ShowLagerplatzLists"/> class.
    /// </summary>
    public ShowLagerplatzLists()
    {
        // Creates the XAML-declared children, including BelegtePlaetze and LeerePlaetze;
        // UpdateResponsiveLayout relies on them existing.
        this.InitializeComponent();
    }

    /// <summary>
    /// Passes the responsive layout information on to both lists.
    /// </summary>
    /// <param name="info">The current layout information.</param>
    public void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
    {
        // Both lists receive the same info so the side-by-side columns adapt together.
        this.BelegtePlaetze.UpdateResponsiveLayout(info);
        this.LeerePlaetze.UpdateResponsiveLayout(info);
    }
}
