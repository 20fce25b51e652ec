/*
 * Builds year buttons whose parameter, text and command are bound by path, so each button shows
 * and sends the entry at its index in its binding context's year lists.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Enumerations;
using CYLATRO.WMS.MobileApp.Interfaces;
using CYLATRO.WMS.MobileApp.Models.MasterData;
using CYLATRO.WMS.MobileApp.Pages.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Pages.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	public partial class MhdKeyboard : ContentView
	{
		public MhdKeyboardViewModel ViewModel { get; }

		private static Button CreateYearButton(int index)
		{
			var button = new Button();

			button.SetBinding(Button.CommandParameterProperty, $"{nameof(MhdKeyboardViewModel.YearButtonParameters)}[{index}]");
			button.SetBinding(Button.TextProperty, $"{nameof(MhdKeyboardViewModel.YearButtonTexts)}[{index}]");
			// Every year button gets the same command, so only the bound parameter tells their
			// presses apart.
			button.SetBinding(Button.CommandProperty, nameof(MhdKeyboardViewModel.NumberCommand));

			return button;
		} // func
	} // class
} // ns
