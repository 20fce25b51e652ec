/*
 * Builds the popup's whole visual tree in code and binds each control by path to the page's
 * binding context, with paths taken from AutoStoreStateViewModel property names. BuildLayout
 * creates port and bin fields, a remember-port switch row and six command buttons, then stacks
 * them inside a scrollable frame that becomes the page content. CreateButton wires one button's
 * text and command paths, and NotNullConverter turns the presence of SettingsData into row
 * visibility. Because bindings resolve by path, the controls fill in whenever a BindingContext is
 * present, whether it is set before or after the layout is built.
 */
using CYLATRO.WMS.MobileApp.ViewModel.AutoStore;
using Rg.Plugins.Popup.Pages;
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.AutoStore
{
    public partial class AutoStoreStatePage : ViewModelPopupPage
    {
        /// <summary>
        /// Replaces Content outright, so calling it again discards the previous controls and their
        /// bindings; the order of the stack's children is the top-to-bottom order on screen.
        /// </summary>
        private void BuildLayout()
        {
            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            // Using nameof ties each path to the view model's property name, so renaming the
            // property keeps the binding path in step.
            titleLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.Title), BindingMode.TwoWay);

            var portTitleLabel = new Label();
            portTitleLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.PortTitle));

            var portValueEntry = new Entry();
            // Two-way mode makes text typed into the entry write back to PortValue on the binding
            // context.
            portValueEntry.SetBinding(Entry.TextProperty, nameof(AutoStoreStateViewModel.PortValue), BindingMode.TwoWay);

            var portModeTitleLabel = new Label();
            portModeTitleLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.PortModeTitle));

            var portModeValueLabel = new Label();
            portModeValueLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.PortModeValue), BindingMode.TwoWay);
            // Binding the automation name to the same value lets screen readers announce the mode
            // text rather than a blank label.
            portModeValueLabel.SetBinding(AutomationProperties.NameProperty, nameof(AutoStoreStateViewModel.PortModeValue), BindingMode.TwoWay);

            var binTitleLabel = new Label();
            binTitleLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.BinTitle));

            var binValueEntry = new Entry();
            binValueEntry.SetBinding(Entry.TextProperty, nameof(AutoStoreStateViewModel.BinValue), BindingMode.TwoWay);

            var binModeTitleLabel = new Label();
            binModeTitleLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.BinModeTitle));

            var binModeValueLabel = new Label();
            binModeValueLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.BinModeValue), BindingMode.TwoWay);
            binModeValueLabel.SetBinding(AutomationProperties.NameProperty, nameof(AutoStoreStateViewModel.BinModeValue), BindingMode.TwoWay);

            var rememberPortLabel = new Label { VerticalOptions = LayoutOptions.Center };
            rememberPortLabel.SetBinding(Label.TextProperty, nameof(AutoStoreStateViewModel.RememberPortTitle));

            var rememberPortSwitch = new Switch { HorizontalOptions = LayoutOptions.EndAndExpand };
            // This dotted path is a plain string, so it is not checked at compile time; it
            // resolves through the context's SettingsData, and while SettingsData is null the
            // switch falls back to its default off state.
            rememberPortSwitch.SetBinding(Switch.IsToggledProperty, "SettingsData.RememberAutoStorePort", BindingMode.TwoWay);

            var rememberPortRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { rememberPortLabel, rememberPortSwitch }
            };
            // The converter yields false for a null SettingsData and true for any object, so the
            // row only appears when the switch's path can resolve.
            rememberPortRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("SettingsData", converter: new NotNullConverter()));

            // Only the text binding mode varies per button; the command binding always uses the
            // default mode.
            var updateStateButton = CreateButton(nameof(AutoStoreStateViewModel.UpdateStateButtonText), nameof(AutoStoreStateViewModel.UpdateStateCommand), BindingMode.OneWay);
            var requestBinButton = CreateButton(nameof(AutoStoreStateViewModel.RequestBinButtonText), nameof(AutoStoreStateViewModel.RequestBinCommand), BindingMode.TwoWay);
            var closeBinButton = CreateButton(nameof(AutoStoreStateViewModel.CloseBinButtonText), nameof(AutoStoreStateViewModel.CloseBinCommand), BindingMode.OneWay);
            var evaluateAndCloseBinButton = CreateButton(nameof(AutoStoreStateViewModel.EvaluateAndCloseBinButtonText), nameof(AutoStoreStateViewModel.EvaluateAndCloseBinCommand), BindingMode.OneWay);
            var changePortButton = CreateButton(nameof(AutoStoreStateViewModel.ChangePortButtonText), nameof(AutoStoreStateViewModel.ChangePortCommand), BindingMode.OneWay);
            var openDruckVorlagenButton = CreateButton(nameof(AutoStoreStateViewModel.OpenDruckVorlagenForBinButtonText), nameof(AutoStoreStateViewModel.OpenDruckVorlagenForBinCommand), BindingMode.OneWay);

            // The scroll view lets the sixteen stacked controls scroll inside the centred frame
            // when they exceed the screen height.
            Content = new Frame
            {
                Margin = new Thickness(20),
                VerticalOptions = LayoutOptions.Center,
                Content = new ScrollView
                {
                    Content = new StackLayout
                    {
                        Children =
                        {
                            titleLabel,
                            portTitleLabel,
                            portValueEntry,
                            portModeTitleLabel,
                            portModeValueLabel,
                            binTitleLabel,
                            binValueEntry,
                            binModeTitleLabel,
                            binModeValueLabel,
                            rememberPortRow,
                            updateStateButton,
                            requestBinButton,
                            closeBinButton,
                            evaluateAndCloseBinButton,
                            changePortButton,
                            openDruckVorlagenButton
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Binds the button's text to textPath in the given mode and its command to commandPath, so
        /// the command's CanExecute drives whether the button is enabled.
        /// </summary>
        private static Button CreateButton(string textPath, string commandPath, BindingMode textMode)
        {
            var button = new Button();
            button.SetBinding(Button.TextProperty, textPath, textMode);
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// Maps any bound value to a bool for visibility: null gives false, every other value gives
        /// true.
        /// </summary>
        private sealed class NotNullConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value != null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // DoNothing makes the binding engine skip the write-back, so a change in
                // visibility never pushes a value into SettingsData.
                return Binding.DoNothing;
            }
        }
    }
}
