/*
 * Extends DefaultEntry with a bindable InsertCommand, so a view can bind a command to the entry.
 * The code here only stores and returns that command and never invokes it.
 */
using System.Windows.Input;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class InsertEntry : DefaultEntry
    {
        public ICommand InsertCommand
        {
            get => (ICommand) GetValue(InsertCommandProperty);
            set => SetValue(InsertCommandProperty, value);
        }

        public static readonly BindableProperty InsertCommandProperty =
            BindableProperty.Create(nameof(InsertCommand), typeof(ICommand), typeof(InsertEntry));
    }
}
