/*
 * A Xamarin.Forms view bound to an IArtikelEingabeViewModel that adds optional input rows to its
 * input grid through on-demand views: a comment, a MHD/charge combination picker, a charge and an
 * MHD entry with a date button. A number pad for quantities goes at row 10. Each optional row is
 * described by a configuration or factory callback, a visibility predicate over the view model,
 * the name of the property that drives that predicate, and a grid cell. OnViewModelChanged builds
 * both controllers on the first non-null view model and then passes each controller the current
 * view model, or its MengenEingabeViewModel part. The MHD button's click is published through
 * MessagingCenter together with the current Mhd value.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    using System;
    using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using Telerik.XamarinForms.Input;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    /// <inheritdoc />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabe : ViewModelContentView<IArtikelEingabeViewModel>
    {
        /// <summary>
        /// Message that is sent when the date input button is clicked.
        /// </summary>
        public const string DateInputMessage = "DateInput";
        /// <summary>
        /// Built on the first non-null view model and then reused. It always receives the whole
        /// view model, including null.
        /// </summary>
        private OnDemandViewController<IArtikelEingabeViewModel> _artikelEingabeOnDemandViewController;
        /// <summary>
        /// Number-pad controller; it receives only the MengenEingabeViewModel part of the view
        /// model.
        /// </summary>
        private OnDemandViewController<MengenEingabeViewModel> _mengenEingabeOnDemandViewController;
        public ArtikelEingabe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Put in front of every focus id by GetFocusId. The ArtikelNummerEntry id is computed
        /// inside OnViewModelChanged, so a prefix set later only applies to it after the next view
        /// model change.
        /// </summary>
        public string FocusIdPrefix { get; set; }

        /// <inheritdoc />
        /// <summary>
        /// Creates all on demand views managed by the OnDemandViewControllers
        /// </summary>
        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // The null checks below make setup run only once, so a later view model reuses the
            // same on-demand views instead of adding them to the grid again.
            if (ViewModel != null)
            {
                if (_artikelEingabeOnDemandViewController == null)
                {
                    SetupArtikelEingabeOnDemandViews();
                }

                if (_mengenEingabeOnDemandViewController == null)
                {
                    SetupMengenEingabeOnDemandViews();
                }
                // Computed again on each non-null change, so a changed FocusIdPrefix reaches the
                // article number entry here.
                ArtikelNummerEntry.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.ArtikelNummer));
            }


            // This sits outside the non-null block so that a null view model is passed on too.
            // Before any non-null view model has arrived, both controllers are still null and
            // nothing happens.
            if (_artikelEingabeOnDemandViewController != null)
            {
                _artikelEingabeOnDemandViewController.ViewModel = ViewModel;
            }

            if (_mengenEingabeOnDemandViewController != null)
            {
                // Becomes null when ViewModel is null, because of the null-conditional access.
                _mengenEingabeOnDemandViewController.ViewModel = ViewModel?.MengenEingabeViewModel;
            }
        }

        /// <summary>
        /// Every on-demand view and the number pad are placed in the grid this returns, so a
        /// derived control can override it to place them elsewhere.
        /// </summary>
        protected virtual Grid GetInputGrid()
        {
            return InputGrid;
        }
        
        protected virtual StackLayout GetInputStack()
        {
            return InputStack;
        }

        /// <summary>
        /// With prefix "Ziel" and identifier "Charge" this returns "ZielCharge". With a null prefix
        /// the identifier comes back unchanged.
        /// </summary>
        protected string GetFocusId(string identifier)
        {
            return FocusIdPrefix == null ? identifier : $"{FocusIdPrefix}{identifier}";
        }

        private void SetupArtikelEingabeOnDemandViews()
        {
            // Rows 2 to 9 hold four title/input pairs. Both parts of a pair use the same
            // visibility flag, so they appear and disappear together.
            var commentTitleLabel = new GridOnDemandView<Label, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = label =>
                {
                    // The title is copied once when the label is configured, not bound, so later
                    // changes to CommentTitle do not reach the label. The same holds for
                    // ChargeTitle and MhdTitle.
                    label.Text = ViewModel?.CommentTitle;
                    label.SetDynamicResource(VisualElement.StyleProperty, "ControlLabel");
                },
                ViewIsVisible = viewModel => viewModel.IsCommentVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsCommentVisible),
                Row = 2,
                Column = 0
            };

            var commentEntry = new GridOnDemandView<DefaultEntry, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = entry =>
                {
                    entry.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.Comment));
                    entry.VerticalOptions = LayoutOptions.Center;
                    entry.AutomationId = "CommentEntry";

                    // These are relative binding paths, resolved against the entry's binding
                    // context. The charge and MHD entries share this SubmitArtikelCommand binding.
                    entry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.Comment));
                    entry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));
                },
                ViewIsVisible = viewModel => viewModel.IsCommentVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsCommentVisible),
                Row = 3,
                Column = 0
            };

            var mhdChargeCombinationPickerTitle = new GridOnDemandView<Label, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = label =>
                {
                    label.SetDynamicResource(VisualElement.StyleProperty, "ControlLabel");
                    // Unlike the other titles, this one is bound, so the label follows changes to
                    // MhdChargeCombinationTitle.
                    label.SetBinding(Label.TextProperty, nameof(IArtikelEingabeViewModel.MhdChargeCombinationTitle));
                },
                ViewIsVisible = viewModel => viewModel.IsMhdChargeCombinationPickerVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdChargeCombinationPickerVisible),
                Row = 4,
                Column = 0
            };

            var mhdChargeCombinationPicker = new GridOnDemandView<DefaultPicker, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = picker =>
                {
                    picker.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.ValidMhdChargeCombinationViewModels));
                    picker.VerticalOptions = LayoutOptions.Center;
                    picker.AutomationId = "MhdChargeCombinationPicker";

                    // Each item in the picker is shown by its Title property. The type argument
                    // inside nameof only names the property.
                    picker.ItemDisplayBinding = new Binding(nameof(MhdChargeCombinationViewModel<Model.Artikel.ArtikelAufWarenLagerPlatzItem>.Title));
                    picker.SetBinding(Picker.TitleProperty, nameof(IArtikelEingabeViewModel.MhdChargeCombinationTitle));
                    picker.SetBinding(Picker.ItemsSourceProperty, nameof(IArtikelEingabeViewModel.ValidMhdChargeCombinationViewModels));
                    // Picker.SelectedItem binds two-way by default, so a choice made by the user
                    // is written back to SelectedMhdChargeCombination.
                    picker.SetBinding(Picker.SelectedItemProperty, nameof(IArtikelEingabeViewModel.SelectedMhdChargeCombination));
                },
                ViewIsVisible = viewModel => viewModel.IsMhdChargeCombinationPickerVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdChargeCombinationPickerVisible),
                Row = 5,
                Column = 0
            };

            var chargeTitle = new GridOnDemandView<Label, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = label =>
                {
                    label.Text = ViewModel?.ChargeTitle;
                    label.SetDynamicResource(VisualElement.StyleProperty, "ControlLabel");
                },
                ViewIsVisible = viewModel => viewModel.IsChargeVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsChargeVisible),
                Row = 6,
                Column = 0
            };

            var charge = new GridOnDemandView<DefaultEntry, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = entry =>
                {
                    entry.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.Charge));
                    entry.VerticalOptions = LayoutOptions.Center;
                    entry.AutomationId = "ChargeEntry";

                    entry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.Charge));
                    entry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));
                },
                ViewIsVisible = viewModel => viewModel.IsChargeVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsChargeVisible),
                Row = 7,
                Column = 0
            };

            var mhdTitle = new GridOnDemandView<Label, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewConfiguration = label =>
                {
                    label.Text = ViewModel?.MhdTitle;
                    label.SetDynamicResource(VisualElement.StyleProperty, "ControlLabel");
                },
                ViewIsVisible = viewModel => viewModel.IsMhdVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdVisible),
                Row = 8,
                Column = 0
            };

            // A factory is used instead of a configuration callback because this row is a
            // composite layout. The ViewModel at the moment the factory runs becomes the explicit
            // binding context of both the stack and the entry.
            var mhdInput = new GridOnDemandView<StackLayout, IArtikelEingabeViewModel>(GetInputGrid())
            {
                ViewFactory = () =>
                {
                    var stack = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center, Spacing = 1, BindingContext = ViewModel };
                    var mhdEntry = new DefaultEntry { FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.MhdText)), VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand, AutomationId = "MhdEntry", BindingContext = ViewModel };
                    mhdEntry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.MhdText));
                    mhdEntry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));

                    stack.Children.Add(mhdEntry);

                    // The "..." button has no background or border and a fixed width of 60. Its
                    // height follows the ControlSize resource.
                    var button = new RadButton { Text = "...", AutomationId = "MhdButton", FontSize = 18, WidthRequest = 60, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.End, BackgroundColor = Color.Transparent, BorderThickness = new Thickness(0), BorderWidth = 0, BorderColor = Color.Transparent };
                    button.SetDynamicResource(HeightRequestProperty, "ControlSize");
                    // A click only publishes a message; the date input itself is handled by
                    // whatever subscribes to DateInputMessage.
                    button.Clicked += Mhd_Button_OnClicked;

                    stack.Children.Add(button);

                    return stack;
                },
                ViewIsVisible = viewModel => viewModel.IsMhdVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdVisible),
                Row = 9,
                Column = 0
            };

            // This controller manages exactly the eight views above, listed in their row order.
            _artikelEingabeOnDemandViewController = new OnDemandViewController<IArtikelEingabeViewModel>(commentTitleLabel, commentEntry, mhdChargeCombinationPickerTitle, mhdChargeCombinationPicker, chargeTitle, charge, mhdTitle, mhdInput);
        }

        private void SetupMengenEingabeOnDemandViews()
        {
            // Row 10 places the number pad directly below the MHD input at row 9.
            _mengenEingabeOnDemandViewController = OnDemandViewControllerFactory.CreateNumPadController(GetInputGrid(), 10);
        }

        /// <summary>
        /// Nothing is sent while no view model is set.
        /// </summary>
        private void Mhd_Button_OnClicked(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                // Subscribers receive this only if they subscribe with ArtikelEingabe as the
                // sender type and the type of Mhd as the argument type.
                MessagingCenter.Send(this, DateInputMessage, ViewModel.Mhd);
            }
        }
    }
}
