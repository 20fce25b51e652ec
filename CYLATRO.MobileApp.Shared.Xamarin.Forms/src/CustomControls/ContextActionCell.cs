using System;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// List cell content with context actions. A long press (handled by the platform) selects the
    /// cell and shows its ActionItems; swiping right to left asks for the same, swiping back
    /// closes them.
    /// </summary>
    public class ContextActionCell : ContentView
    {
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            nameof(IsSelected),
            typeof(bool),
            typeof(ContextActionCell),
            false);

        public ContextActionCell()
        {
            var showGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            showGesture.Swiped += (sender, args) => ShowContextAction?.Invoke();
            GestureRecognizers.Add(showGesture);

            var closeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            closeGesture.Swiped += (sender, args) => CloseContextAction?.Invoke();
            GestureRecognizers.Add(closeGesture);
        }

        public event Action ShowContextAction;

        public event Action CloseContextAction;

        public ActionItems ActionItems { get; set; } = new ActionItems();

        /// <summary>
        /// Set by ContextActionModeBase while the cell's actions are shown.
        /// </summary>
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
    }
}
