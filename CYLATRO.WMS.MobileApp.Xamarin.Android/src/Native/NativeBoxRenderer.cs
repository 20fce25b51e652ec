/*
 * Extension methods that give a view renderer's native control a border background built from an
 * IControlElement. UpdateBorderBackgroud strokes a private copy of editor_default in the focused
 * or normal border color and fills it with the element's background color. SetBorderBackgroud also
 * adds density-scaled padding.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using NativeView = Android.Views.View;
using AndroidX.Core.Content;
using Android.Graphics.Drawables;
using System;
using Android.Graphics;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public static class NativeBoxRenderer
    {
        public static void SetBorderBackgroud<TView, TNativeView>(this ViewRenderer<TView, TNativeView> renderer, IControlElement element) where TView : View where TNativeView : NativeView
        {
            renderer.UpdateBorderBackgroud(element);

            const int horizontalPadding = 16;
            const int verticalPadding = 6;
            var densityMultiplier = renderer.Context?.Resources?.DisplayMetrics?.Density ?? 1F;

            // 16 by 6 density-independent units; at density 2.0 that is 32 pixels left and right
            // and 12 top and bottom.
            var scaledHorizontalPadding = Convert.ToInt32(horizontalPadding * densityMultiplier);
            var scaledVerticalPadding = Convert.ToInt32(verticalPadding * densityMultiplier);

            renderer.Control.SetPadding(scaledHorizontalPadding, scaledVerticalPadding, scaledHorizontalPadding, scaledVerticalPadding);
        }

        public static void UpdateBorderBackgroud<TView, TNativeView>(this ViewRenderer<TView, TNativeView> renderer, IControlElement element) where TView : View where TNativeView : NativeView
        {
            var borderColor = renderer.Control.HasFocus ? element.BorderColorFocused : element.BorderColor;
            // Mutate gives this control its own drawable state, so the stroke and fill below don't
            // alter other users of the same resource.
            var drawable = (GradientDrawable)ContextCompat.GetDrawable(renderer.Control.Context, Resource.Drawable.editor_default).Mutate();
            var borderThickness = Convert.ToInt32(renderer.Context?.Resources?.DisplayMetrics?.Density ?? 1);

            drawable.SetStroke(borderThickness, borderColor.ToAndroid());
            drawable.SetColor(element.BackgroundColor.ToAndroid());

            renderer.Control.SetBackground(drawable);
            renderer.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
        }
    }
}
