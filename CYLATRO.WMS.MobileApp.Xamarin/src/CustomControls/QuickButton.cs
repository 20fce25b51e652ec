/*
 * Shows or hides the button's title by its laid-out width and stores that choice in its
 * QuickButtonViewModel context. Each change of Width reaches OnWidthChanged through
 * OnPropertyChanged.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class QuickButton : DefaultSvgButton
    {
        private const int MinWidthForTitle = 95;

        private void OnWidthChanged()
        {
            // A width of zero or less, as before the first layout, is ignored, and so is a context
            // of another type.
            if (BindingContext is QuickButtonViewModel quick && Width > 0)
            {
                // For example, width 80 with the title visible hides it and lets the button fill.
                // Width 120 with the title hidden shows it again and aligns the button to the
                // start.
                if (Width < MinWidthForTitle && quick.TitleVisible)
                {
                    quick.TitleVisible = false;
                    HorizontalOptions = LayoutOptions.FillAndExpand;
                }
                else if(Width >= MinWidthForTitle && !quick.TitleVisible)
                {
                    quick.TitleVisible = true;
                    HorizontalOptions = LayoutOptions.Start;
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == WidthProperty.PropertyName)
            {
                OnWidthChanged();
            }
        }
    }
}
