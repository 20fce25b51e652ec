/*
 * Builds a horizontal minus, label and plus row over bindable integer properties. The button
 * handlers read Minimum, Maximum and Steps at click time and write Value, whose two-way binding
 * carries the result back to the bound source. A tap on the label can raise a messaging event for
 * an outside editor.
 */
using System;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Whole-number stepper: minus and plus move Value by Steps between Minimum and Maximum (a
    /// Maximum below Minimum, such as the -1 DefaultStepperCell starts with, sets no upper limit).
    /// With IsCalculatorAvailable a tap on the value sends "Focused"; the page then opens the
    /// amount keyboard and writes the typed amount back into Value.
    /// </summary>
    public class Stepper : ContentView
    {
        public static readonly BindableProperty MinimumProperty =
            BindableProperty.Create(nameof(Minimum), typeof(int), typeof(Stepper), 0);

        public static readonly BindableProperty MaximumProperty =
            BindableProperty.Create(nameof(Maximum), typeof(int), typeof(Stepper), -1);

        /// <summary>
        /// Two-way by default, so clicks and amounts written back by the page reach the bound view
        /// model without a mode set on the binding.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(int), typeof(Stepper), 0, BindingMode.TwoWay);

        public static readonly BindableProperty StepsProperty =
            BindableProperty.Create(nameof(Steps), typeof(int), typeof(Stepper), 1);

        public static readonly BindableProperty IsCalculatorAvailableProperty =
            BindableProperty.Create(nameof(IsCalculatorAvailable), typeof(bool), typeof(Stepper), false);

        public Stepper()
        {
            var minusButton = new Button { Text = "-", AutomationId = "StepperMinusButton" };
            // Clamps only at the lower end: with Minimum 0, Value 2 and Steps 5 the result is
            // Max(0, -3) = 0.
            minusButton.Clicked += (sender, args) => Value = Math.Max(Minimum, Value - Steps);

            var plusButton = new Button { Text = "+", AutomationId = "StepperPlusButton" };
            // A Maximum below Minimum means no cap. With the defaults 0 and -1, Value 4 and Steps
            // 1 give 5; with Maximum 10, Value 8 and Steps 5 give Min(10, 13) = 10.
            plusButton.Clicked += (sender, args) => Value = Maximum < Minimum ? Value + Steps : Math.Min(Maximum, Value + Steps);

            var valueLabel = new Label { VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, AutomationId = "StepperValueLabel" };
            // The binding source is the stepper itself, so the label follows Value whatever
            // BindingContext the control inherits.
            valueLabel.SetBinding(Label.TextProperty, new Binding(nameof(Value), source: this));
            var valueTap = new TapGestureRecognizer();
            valueTap.Tapped += (sender, args) =>
            {
                // The message is sent with this stepper as sender, so a subscriber can tell which
                // stepper was tapped. Without IsCalculatorAvailable a tap does nothing.
                if (IsCalculatorAvailable)
                    MessagingCenter.Send(this, "Focused");
            };
            valueLabel.GestureRecognizers.Add(valueTap);

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { minusButton, valueLabel, plusButton }
            };
        }

        public int Minimum
        {
            get => (int)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public int Steps
        {
            get => (int)GetValue(StepsProperty);
            set => SetValue(StepsProperty, value);
        }

        public bool IsCalculatorAvailable
        {
            get => (bool)GetValue(IsCalculatorAvailableProperty);
            set => SetValue(IsCalculatorAvailableProperty, value);
        }
    }
}
