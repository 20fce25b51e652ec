/*
 * An article list cell that styles its text for preview mode and shows a delete button only when
 * the parent's view model allows it. When the cell appears, it reads the parent's binding context
 * once and then listens to that view model's PropertyChanged, so later changes to
 * IsDeleteButtonVisible update the cell. Disappearing or disposal removes the listener. Tapping
 * delete runs the parent view model's DeleteCommand with this cell's binding context.
 */
using System;
using System.ComponentModel;

using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultArtikelCell : DefaultImageCell
    {
        public DefaultArtikelCell()
        {
            InitializeComponent();
            DeleteButtonCommand = new Command(DeleteButtonTapped);
        }
        
        #region Properties

        /// <summary>
        /// Set only by SubscribeToParent. It is weak so that this field does not keep the parent
        /// element alive.
        /// </summary>
        private WeakReference<Element> _parentReference;
        
        private bool _isDeleteButtonVisible;

        protected override void Dispose(bool disposing)
        {
            UnsubscribeFromParent();
            base.Dispose(disposing);
        }

        #endregion

        #region Life cycle

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Preview cells use the "SecondLabel" style and other cells use "DefaultLabel". It is
            // set as a dynamic resource, so later resource changes still apply.
            GetTextLabel()
                .SetDynamicResource(VisualElement.StyleProperty, this.IsPreview 
                                                       ? "SecondLabel" 
                                                       : "DefaultLabel");
            
            // Syncs visibility now, because the subscription below only reports later changes.
            UpdateButtonVisibility();
            SubscribeToParent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromParent();
        }

        #endregion

        #region Elements

        protected override global::Xamarin.Forms.Label GetDetailLabel()
        {
            return this.ArtikelDetailLabel;
        }

        protected override global::Xamarin.Forms.Label GetTextLabel()
        {
            return this.ArtikelTextLabel;
        }

        protected override global::Xamarin.Forms.Label GetErrorLabel()
        {
            return this.ArtikelErrorLabel;
        }

        protected override global::Xamarin.Forms.View GetContentView()
        {
            return this.ArtikelContentView;
        }

        protected override FFImageLoading.Forms.CachedImage GetCachedImage()
        {
            return this.CachedArtikelImage;
        }

        #endregion

        #region Property changed

        private void OnParentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property matters here. Other property changes on the parent's view model
            // are ignored.
            if (e.PropertyName == nameof(IEditControlsViewModel.IsDeleteButtonVisible))
            {
                UpdateButtonVisibility();
            }
        }

        #endregion

        #region Button

        public Command DeleteButtonCommand { get; }
        
        public bool IsDeleteButtonVisible
        {
            get => _isDeleteButtonVisible;
            set
            {
                _isDeleteButtonVisible = value;
                // Raises PropertyChanged under this property's name so bindings on the delete
                // button refresh.
                OnPropertyChanged();
            }
        }
        
        public bool IsPreview { get; set; }

        private void DeleteButtonTapped()
        {
            // Does nothing if the parent's binding context is not an IEditControlsViewModel.
            if (this.Parent.BindingContext is IEditControlsViewModel viewModel)
            {
                // Passes this cell's item as the command parameter.
                viewModel.DeleteCommand.ExecuteIfCan(this.BindingContext, true);
            }
        }

        private void UpdateButtonVisibility()
        {
            // Falls back to false (hidden) when there is no parent or its context is not an edit
            // view model.
            IsDeleteButtonVisible = (this.Parent?.BindingContext as IEditControlsViewModel)
                                    ?.IsDeleteButtonVisible ?? false;
        }
        #endregion
        
        #region Subscribe methods

        private void SubscribeToParent()
        {
            // Removes any earlier handler first, so repeated OnAppearing calls never attach it
            // twice.
            UnsubscribeFromParent();
            
            if(this.Parent == null)
            {
                return;
            }
            
            _parentReference = new WeakReference<Element>(this.Parent);
            // The reference is kept even when the context does not notify. UnsubscribeFromParent
            // checks the type again before detaching.
            if (this.Parent.BindingContext is INotifyPropertyChanged viewModel)
                viewModel.PropertyChanged += OnParentPropertyChanged;
        }

        private void UnsubscribeFromParent()
        {
            if (_parentReference?.TryGetTarget(out var wmsPage) == true
                && wmsPage.BindingContext is INotifyPropertyChanged viewModel)
            {
                viewModel.PropertyChanged -= OnParentPropertyChanged;
            }
            // Cleared so that a second unsubscribe call does nothing.
            _parentReference = null;
        }

        #endregion
    }
}
