/*
 * Restyles Xamarin.Forms ViewCell rows on Android so grouped DefaultListView lists draw group
 * borders as cell backgrounds. This applies only above API level 22, when the parent list has
 * grouping enabled and a GroupedSeparatorVisibility other than None. GetCellCore records the
 * native view and parent list. Group header cells then get a background from their collapsed state
 * and follow its changes. Other cells get one from their position inside their group, recomputed
 * when their binding context changes.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using System;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ViewCell), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.ListItemBackgroundRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class ListItemBackgroundRenderer : ViewCellRenderer, IDisposable
    {
        /// <summary>
        /// Flags, so a single-item group can be both First and Last at once.
        /// </summary>
        [Flags]
        private enum IndexOfElement {
            Undefined = 0,
            First = 1,
            Last = 2,
        }

        [CanBeNull]
        private global::Android.Views.View _cellCore; 
        [CanBeNull]
        private DefaultListView _parentListView; 

        ~ListItemBackgroundRenderer()
        {
            Dispose(false);
        }

        protected bool IsDisposed { get; private set; }
        private bool ListViewIsGroupingEnabled
        {
            get 
            {
                if ((int)Build.VERSION.SdkInt > 22)
                {
                    if (ParentView is DefaultListView defaultListView && defaultListView.IsGroupingEnabled)
                        return defaultListView.GroupedSeparatorVisibility != GroupedSeparatorVisibility.None;
                }

                return false;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Detaches from the header view model so its collapse events stop reaching this
            // renderer; IsDisposed is set either way.
            if (this.Cell.BindingContext is IListGroupHeaderViewModel listGroupHeaderViewModel)
                listGroupHeaderViewModel.CollapsedChanged -= CollapsedChanged;

            IsDisposed = true;
        }

        protected override global::Android.Views.View GetCellCore(global::Xamarin.Forms.Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // Kept in a field because collapse callbacks and binding changes restyle this view
            // later, outside this call.
            _cellCore = base.GetCellCore(item, convertView, parent, context);

            if (ListViewIsGroupingEnabled)
            {
                if (Cell is global::Xamarin.Forms.ViewCell viewCell)
                    viewCell.View.BackgroundColor = global::Xamarin.Forms.Color.Transparent;

                _parentListView = ParentView as DefaultListView;
                if (_parentListView != null)
                {
                    if (Cell.BindingContext is IListGroupHeaderViewModel listGroupHeaderViewModel)
                    {
                        UpdateExpandedListGroupBackground(listGroupHeaderViewModel.Collapsed);

                        // Header cells switch off the list's own separators while their borders
                        // are drawn as backgrounds.
                        _parentListView.SeparatorVisibility = global::Xamarin.Forms.SeparatorVisibility.None;

                        // Removing before adding keeps exactly one subscription when the same
                        // header view model is bound again to a recycled cell.
                        listGroupHeaderViewModel.CollapsedChanged -= CollapsedChanged;
                        listGroupHeaderViewModel.CollapsedChanged += CollapsedChanged;
                    }
                    else UpdateExpandedListItemBackground();
                }
            }

            return _cellCore;
        }

        protected override void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnCellPropertyChanged(sender, e);
            if (ListViewIsGroupingEnabled)
            {
                if (e.PropertyName == "BindingContext" && !(Cell.BindingContext is IListGroupHeaderViewModel))
                    UpdateExpandedListItemBackground();
            }
        }

        private void CollapsedChanged(bool collapsed)
        {
            // The event can fire after disposal, so disposed renderers ignore it, and an
            // ObjectDisposedException from an already released native view is swallowed.
            if (IsDisposed) return;
            try
            {
                UpdateExpandedListGroupBackground(collapsed);
            }
            catch (global::System.ObjectDisposedException)
            {
            }
        }

        private void UpdateExpandedListItemBackground()
        {
            if (_parentListView == null) return;

            // With Top, the first item of a group gets one resource and every other item another.
            // With Bottom, only the last item gets a resource and the rest turn transparent. Any
            // other value leaves the background unchanged.
            if (_parentListView.GroupedSeparatorVisibility == GroupedSeparatorVisibility.Top) 
            {
                if (GetIndexOf().HasFlag(IndexOfElement.First))
                    _cellCore?.SetBackgroundResource(2131165302);
                else
                    _cellCore?.SetBackgroundResource(2131165300);
            }
            else if (_parentListView.GroupedSeparatorVisibility == GroupedSeparatorVisibility.Bottom)
            {
                if (GetIndexOf().HasFlag(IndexOfElement.Last))
                    _cellCore?.SetBackgroundResource(2131165330);
                else
                    _cellCore?.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
            }
        }

        private void UpdateExpandedListGroupBackground(bool collapsed)
        {
            if (_parentListView == null) return;

            // A collapsed header gets a Top- or Bottom-specific resource; an expanded header, or
            // any other mode, ends transparent.
            switch (_parentListView.GroupedSeparatorVisibility)
            {
                case GroupedSeparatorVisibility.Top:
                    if (collapsed) { _cellCore?.SetBackgroundResource(2131165329); return; }
                    break;
                case GroupedSeparatorVisibility.Bottom:
                    if (collapsed) { _cellCore?.SetBackgroundResource(2131165330); return; }
                    break;
            }

            _cellCore?.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
        }

        private IndexOfElement GetIndexOf()
        {
            if (_parentListView == null) return IndexOfElement.Undefined;

            // Scans top-level groups for the one containing this cell's binding context; the first
            // non-group entry ends the search with Undefined.
            foreach (var item in _parentListView.ItemsSource)
            {
                if (item is IListGroupHeaderViewModel group)
                {
                    var itemIndex = group.IndexOf(Cell.BindingContext);
                    if (itemIndex < 0) continue;

                    // Example: in a group of 3, index 0 is First, index 2 is Last and index 1 is
                    // Undefined; a group of 1 gives First and Last.
                    if (itemIndex == 0 && group.Count == 1)
                        return IndexOfElement.First | IndexOfElement.Last;

                    if (itemIndex == 0)
                        return IndexOfElement.First;

                    if (itemIndex == group.Count - 1)
                        return IndexOfElement.Last;

                    return IndexOfElement.Undefined;
                }
                else
                    break;
            }

            return IndexOfElement.Undefined;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
