using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Context View Cell
    /// </summary>
    [ContentProperty("Content")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class ContextActionCell : ViewCell, System.IDisposable
    {
        /// <summary>
        /// Context View Cell
        /// </summary>
        public ContextActionCell()
        {
            // The shared control does the swipe work; this cell only wraps it and forwards its
            // properties.
            View = new global::CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ContextActionCell();
        }

        /// <summary>
        /// Destrukturor der von ContextActionCell
        /// </summary>
        ~ContextActionCell()
        {
            Dispose(false);
        }

        /// <summary>
        /// Null if View is replaced by something else, and then Content and ActionItems throw on
        /// access.
        /// </summary>
        public global::CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ContextActionCell ActionCell => View as global::CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ContextActionCell;

        /// <summary>
        /// Das Control welches von der ContextActionCell geschachtelt wird
        /// </summary>
        public View Content
        {
            get => ActionCell.Content;
            set => ActionCell.Content = value;
        }

        /// <summary>
        /// Context action items, that gets displayed when the user swipes right to left
        /// </summary>
        public ActionItems ActionItems
        {
            get => ActionCell.ActionItems;
            set => ActionCell.ActionItems = value;
        }

        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// Only marks the cell as disposed; subclasses override this to release their own resources
        /// when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Skips the finalizer, since Dispose(true) has already run.
            System.GC.SuppressFinalize(this);
        }
    }
}
