using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    public interface IOnDemandView<TViewModel> where TViewModel : class
    {
        TViewModel ViewModel { get; set; }
    }

    /// <summary>
    /// A view that is only built and added to its container while the view model wants it
    /// visible, and taken out again when it no longer does (unless DoNotRemove). The view gets
    /// the view model.
    /// </summary>
    public abstract class OnDemandView<TView, TViewModel> : IOnDemandView<TViewModel> where TView : View, new() where TViewModel : class
    {
        private TViewModel _viewModel;
        private TView _view;

        /// <summary>
        /// Builds the view; without it the view's parameterless constructor is used.
        /// </summary>
        public Func<TView> ViewFactory { get; set; }

        /// <summary>
        /// Runs once on each view built.
        /// </summary>
        public Action<TView> ViewConfiguration { get; set; }

        public Func<TViewModel, bool> ViewIsVisible { get; set; }

        /// <summary>
        /// The view model property whose change may change ViewIsVisible.
        /// </summary>
        public string ViewModelIsVisiblePropertyName { get; set; }

        /// <summary>
        /// Keeps a view once built in its container; its visibility is then left to the view.
        /// </summary>
        public bool DoNotRemove { get; set; }

        public TViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (_viewModel is INotifyPropertyChanged oldViewModel)
                {
                    oldViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                }

                _viewModel = value;

                if (_viewModel is INotifyPropertyChanged newViewModel)
                {
                    newViewModel.PropertyChanged += ViewModelOnPropertyChanged;
                }

                if (_view != null)
                {
                    SetViewModel(_view, value);
                }

                Update();
            }
        }

        protected abstract void AddView(TView view);

        protected abstract void RemoveView(TView view);

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ViewModelIsVisiblePropertyName)
            {
                Update();
            }
        }

        private void Update()
        {
            var viewModel = _viewModel;
            var isVisible = viewModel != null && (ViewIsVisible?.Invoke(viewModel) ?? true);

            if (isVisible && _view == null)
            {
                var view = ViewFactory != null ? ViewFactory() : new TView();
                ViewConfiguration?.Invoke(view);
                SetViewModel(view, viewModel);

                _view = view;
                AddView(view);
            }
            else if (!isVisible && _view != null && !DoNotRemove)
            {
                var view = _view;
                _view = null;

                RemoveView(view);
                SetViewModel(view, null);
            }
        }

        /// <summary>
        /// The view model becomes the view's binding context and, for a view made for it, its
        /// ViewModel.
        /// </summary>
        private static void SetViewModel(TView view, TViewModel viewModel)
        {
            view.BindingContext = viewModel;

            if (view is ViewModelContentView<TViewModel> viewModelContentView)
            {
                viewModelContentView.ViewModel = viewModel;
            }
        }
    }

    /// <summary>
    /// On-demand view in a cell of a grid.
    /// </summary>
    public class GridOnDemandView<TView, TViewModel> : OnDemandView<TView, TViewModel> where TView : View, new() where TViewModel : class
    {
        private readonly Grid _container;

        public GridOnDemandView(Grid container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        protected override void AddView(TView view)
        {
            _container.AddChild(view, Row, Column, RowSpan, ColumnSpan);
        }

        protected override void RemoveView(TView view)
        {
            _container.Children.Remove(view);
        }
    }

    /// <summary>
    /// On-demand view at a position of a stack layout.
    /// </summary>
    public class StackOnDemandView<TView, TViewModel> : OnDemandView<TView, TViewModel> where TView : View, new() where TViewModel : class
    {
        private readonly StackLayout _container;

        public StackOnDemandView(StackLayout container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public int Position { get; set; }

        protected override void AddView(TView view)
        {
            var position = Math.Min(Math.Max(Position, 0), _container.Children.Count);
            _container.Children.Insert(position, view);
        }

        protected override void RemoveView(TView view)
        {
            _container.Children.Remove(view);
        }
    }

    /// <summary>
    /// Hands one view model to several on-demand views.
    /// </summary>
    public class OnDemandViewController<TViewModel> where TViewModel : class
    {
        private readonly IOnDemandView<TViewModel>[] _views;
        private TViewModel _viewModel;

        public OnDemandViewController(params IOnDemandView<TViewModel>[] views)
        {
            _views = views ?? new IOnDemandView<TViewModel>[0];
        }

        public TViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;

                foreach (var view in _views)
                {
                    view.ViewModel = value;
                }
            }
        }
    }
}
