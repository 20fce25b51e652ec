/*
 * Android renderer for ContextActionCell that passes native clicks and long clicks, along with the
 * cell's own show and close requests, to the shared ContextActionModeBase singleton. The native
 * click handlers are attached in the constructor and removed in Dispose. Handlers on the cell are
 * moved whenever the element changes, so the renderer only listens to the cell it currently shows.
 */
using Android.Content;
using Android.Views;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ViewRenderer = Xamarin.Forms.Platform.Android.ViewRenderer;

[assembly: ExportRenderer(typeof(ContextActionCell), typeof(CYLATRO.MobileApp.Shared.Xamarin.Android.Native.ContextActionCellRenderer))]
namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native
{
    public class ContextActionCellRenderer : ViewRenderer
    {
        public ContextActionCellRenderer (Context context) : base (context)
        {
            LongClick += CellCoreOnLongClick;
            Click += CellCoreOnClick;
        }

        protected override void Dispose(bool disposing)
        {
            LongClick -= CellCoreOnLongClick;
            Click -= CellCoreOnClick;

            base.Dispose(disposing);
        }
        
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            // The old cell is unhooked before the new one is hooked, so a reused renderer does not
            // react to the previous cell.
            if (e.OldElement is ContextActionCell oldCell)
            {
                oldCell.ShowContextAction -= ShowContextAction;
                oldCell.CloseContextAction -= CloseContextAction;
            }

            if (e.NewElement is ContextActionCell newCell)
            {
                newCell.ShowContextAction += ShowContextAction;
                newCell.CloseContextAction += CloseContextAction;
            }
        }

        private void CellCoreOnClick(object sender, EventArgs e)
        {
            // If the element is not a ContextActionCell, the cast passes null to the action mode.
            ContextActionModeBase.Instance.OnClick(Element as ContextActionCell);
        }

        private void CellCoreOnLongClick(object sender, LongClickEventArgs e)
        {
            ContextActionModeBase.Instance.OnLongClick(Element as ContextActionCell);
        }

        private void ShowContextAction()
        {
            // A show request is handled like a long click, but only for a cell that is not yet
            // selected, so an already selected cell is not passed in again.
            if (Element is ContextActionCell contextActionCell &&
                contextActionCell.IsSelected == false)
            {
                ContextActionModeBase.Instance.OnLongClick(Element as ContextActionCell);
            }
        }

        private void CloseContextAction()
        {
            ContextActionModeBase.Instance.CloseContextAction();
        }
    }
}
