/*
 * Keyboard view compiled from XAML; ViewModel returns its BindingContext cast to
 * MhdKeyboardViewModel, throwing InvalidCastException if another type is bound.
 */
#region

using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MhdKeyboard : ContentView
{
    public MhdKeyboardViewModel ViewModel => (MhdKeyboardViewModel)BindingContext;
}
