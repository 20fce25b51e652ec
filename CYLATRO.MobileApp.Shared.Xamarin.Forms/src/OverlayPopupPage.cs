using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Popup page with a frame of its own (title bar, close button) in its main layout, below
    /// which PageContent is shown.
    /// </summary>
    public class OverlayPopupPage : ViewModelPopupPage
    {
        public static readonly BindableProperty PageContentProperty = BindableProperty.Create(
            nameof(PageContent),
            typeof(View),
            typeof(OverlayPopupPage),
            propertyChanged: (bindable, oldValue, newValue) => ((OverlayPopupPage)bindable).OnPageContentChanged((View)oldValue, (View)newValue));

        public View PageContent
        {
            get => (View)GetValue(PageContentProperty);
            set => SetValue(PageContentProperty, value);
        }

        /// <summary>
        /// The layout that takes PageContent as its last child.
        /// </summary>
        protected virtual StackLayout GetMainLayout()
        {
            return Content as StackLayout;
        }

        /// <summary>
        /// Closes the popup the way going back does: a popup view model through its cancel
        /// command, any other through the popup service.
        /// </summary>
        protected virtual void CloseButtonTapped(object sender, EventArgs e)
        {
            if (CoreViewModel is IPopupViewModel popupViewModel)
            {
                popupViewModel.CancelCommand.ExecuteIfCan(null, true);
                return;
            }

            ServiceProvider.Instance.GetInstanceOrNull<IPopupService>()?.ClosePopup();
        }

        private void OnPageContentChanged(View oldContent, View newContent)
        {
            var mainLayout = GetMainLayout();
            if (mainLayout == null)
            {
                return;
            }

            if (oldContent != null)
            {
                mainLayout.Children.Remove(oldContent);
            }

            if (newContent != null)
            {
                mainLayout.Children.Add(newContent);
            }
        }
    }
}
