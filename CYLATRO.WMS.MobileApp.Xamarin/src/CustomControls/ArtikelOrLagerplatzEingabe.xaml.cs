/*
 * A Xamarin.Forms view bound to an ISelectLagerPlatzForArtikelListViewModel. It hosts a numeric
 * keypad controller inside InputGrid and a comment label and entry that can be hidden together.
 * Whenever the bound view model changes, the keypad controller is handed that model's
 * MengenEingabeViewModel.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelOrLagerplatzEingabe : ViewModelContentView<ISelectLagerPlatzForArtikelListViewModel>
    {
        private readonly OnDemandViewController<MengenEingabeViewModel> _mengenEingabeOnDemandViewController;
        private bool _isCommentVisible;

        public ArtikelOrLagerplatzEingabe()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates InputGrid.
            _mengenEingabeOnDemandViewController = OnDemandViewControllerFactory.CreateNumPadController(InputGrid, 4);
            // Uses the setter so both comment controls start visible.
            IsCommentVisible = true;
        }

        public bool IsCommentVisible
        {
            get => _isCommentVisible;
            set
            {
                // Label and entry always share one visibility, so they never show without each
                // other.
                _isCommentVisible = value;
                CommentLabel.IsVisible = _isCommentVisible;
                CommentEntry.IsVisible = _isCommentVisible;
            }
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            // A null view model clears the keypad controller's view model too.
            _mengenEingabeOnDemandViewController.ViewModel = ViewModel?.MengenEingabeViewModel;
        }
    }
}
