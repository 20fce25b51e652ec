// Stand-in for Android's renderer: shows the current Xamarin.Forms page as text and acts on typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace AndroidHost
{
	/// <summary>
	/// Plain text screen: the page title, its labels, entries, buttons, switches, pickers, list items and toolbar items,
	/// an open popup, alert or action sheet on top. Commands: tap TEXT, type ENTRY TEXT, scan BARCODE, back; TEXT#N and
	/// ENTRY#N name the Nth of the controls that answer to the name.
	/// </summary>
	public class TextScreen
	{
		private static readonly BindablePropertyKey IsFocusedKey = (BindablePropertyKey)typeof(VisualElement)
			.GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

		private static readonly HashSet<VisualElement> Focusable = new HashSet<VisualElement>();
		private static readonly List<Cell> ShownCells = new List<Cell>();
		private static readonly ConditionalWeakTable<ListView, ConditionalWeakTable<object, Cell>> RecycledCells = new ConditionalWeakTable<ListView, ConditionalWeakTable<object, Cell>>();
		private static VisualElement _focused;
		private readonly List<object> _dialogs = new List<object>();
		private List<Page> _shown = new List<Page>();
		private List<Cell> _cells = new List<Cell>();
		private readonly Action<string> _scan;
		private readonly Func<bool> _back;

		public TextScreen(Action<string> scan, Func<bool> back)
		{
			_scan = scan;
			_back = back;
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Add(args));
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Add(args));
			MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => Add(args));
		}

		private void Add(object dialog)
		{
			lock (_dialogs)
			{
				_dialogs.Add(dialog);
			}
		}

		private object TopDialog()
		{
			lock (_dialogs)
			{
				return _dialogs.LastOrDefault();
			}
		}

		private void CloseDialog(object dialog)
		{
			lock (_dialogs)
			{
				_dialogs.Remove(dialog);
			}
		}

		/// <summary>
		/// The page that is shown: the top popup, else the current page of the navigation inside the main page.
		/// As the renderer does, the pages on the way to it appear and the pages no longer shown disappear.
		/// </summary>
		private Page CurrentPage()
		{
			var shown = new List<Page>();
			var page = Inner(Application.Current?.MainPage, shown);
			foreach (var gone in _shown.Where(p => !shown.Contains(p)).Reverse())
			{
				gone.SendDisappearing();
			}

			foreach (var come in shown.Where(p => !_shown.Contains(p)))
			{
				// Alerts wait until the platform has taken the page.
				come.IsPlatformEnabled = true;
				foreach (var element in Descendants(come).OfType<VisualElement>())
				{
					TakeFocusRequests(element);
				}

				come.SendAppearing();
			}

			_shown = shown;
			return PopupNavigation.Instance.PopupStack.LastOrDefault() ?? page;
		}

		private static Page Inner(Page page, List<Page> shown)
		{
			while (true)
			{
				if (page != null)
				{
					shown.Add(page);
				}

				switch (page)
				{
					case FlyoutPage flyout when flyout.IsPresented:
						Inner(flyout.Detail, shown);
						page = flyout.Flyout;
						break;
					case FlyoutPage flyout:
						flyout.Flyout.IsPlatformEnabled = true;
						page = flyout.Detail;
						break;
					case NavigationPage navigation:
						page = navigation.Navigation.ModalStack.LastOrDefault() ?? navigation.CurrentPage;
						break;
					default:
						return page;
				}
			}
		}

		/// <summary>
		/// The renderer's part of focus: a focus request moves the focus to the element.
		/// </summary>
		private static void TakeFocusRequests(VisualElement element)
		{
			if (!Focusable.Add(element))
			{
				return;
			}

			element.FocusChangeRequested += (sender, e) =>
			{
				if (e.Focus && _focused != null && _focused != element)
				{
					((IElementController)_focused).SetValueFromRenderer(IsFocusedKey, false);
				}

				((IElementController)element).SetValueFromRenderer(IsFocusedKey, e.Focus);
				_focused = e.Focus ? element : null;
				e.Result = true;
			};
		}

		public string Render()
		{
			var text = new StringBuilder();
			var page = CurrentPage();

			if (page == null)
			{
				return "(no page)\n";
			}

			text.AppendLine($"== {page.Title ?? page.GetType().Name} ==");
			var toolbar = ToolbarItems(page).Select(i => $"[{i.Text}]").ToList();
			if (toolbar.Count > 0)
			{
				text.AppendLine("toolbar: " + string.Join(" ", toolbar));
			}

			ShownCells.Clear();
			foreach (var (line, _) in Items(page))
			{
				text.AppendLine(line);
			}

			// As the list and table renderers do, cells newly shown appear (a list's last row then asks for more) and
			// cells no longer shown disappear.
			foreach (var gone in _cells.Except(ShownCells).ToList())
			{
				((ICellController)gone).SendDisappearing();
			}

			foreach (var come in ShownCells.Except(_cells).ToList())
			{
				((ICellController)come).SendAppearing();
			}

			_cells = ShownCells.ToList();

			switch (TopDialog())
			{
				case AlertArguments alert:
					text.AppendLine($"** alert: {alert.Title} - {alert.Message} ** " + string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => $"[{b}]")));
					break;
				case ActionSheetArguments sheet:
					text.AppendLine($"** action sheet: {sheet.Title} ** " + string.Join(" ", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).Select(b => $"[{b}]")));
					break;
				case PromptArguments prompt:
					text.AppendLine($"** prompt: {prompt.Title} - {prompt.Message} ** type the answer with: type prompt TEXT, or tap [{prompt.Cancel}]");
					break;
			}

			return text.ToString();
		}

		private static IEnumerable<ToolbarItem> ToolbarItems(Page page)
		{
			var pages = new List<Page>();
			for (Element element = page; element != null; element = element.Parent)
			{
				if (element is Page p)
				{
					pages.Add(p);
				}
			}

			return pages.SelectMany(p => p.ToolbarItems).Where(i => i.IsEnabled);
		}

		/// <summary>
		/// Each visible element worth a line, with the action a tap on it runs (null if none).
		/// </summary>
		private static IEnumerable<(string Line, Action Tap)> Items(Element element)
		{
			if (element is VisualElement { IsVisible: false })
			{
				yield break;
			}

			switch (element)
			{
				case Label label:
					var labelText = label.FormattedText?.ToString() ?? label.Text;
					if (!string.IsNullOrWhiteSpace(labelText))
					{
						yield return (labelText.Trim(), TapOf(label));
					}

					yield break;
				case Entry entry:
					TakeFocusRequests(entry);
					yield return ($"[entry] {(string.IsNullOrEmpty(entry.Placeholder) ? entry.AutomationId : entry.Placeholder)}: {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "***" : entry.Text)}" + (entry.IsFocused ? " (focus)" : string.Empty), () => entry.Focus());
					yield break;
				case Editor editor:
					TakeFocusRequests(editor);
					yield return ($"[editor] {editor.Placeholder}: {editor.Text}" + (editor.IsFocused ? " (focus)" : string.Empty), () => editor.Focus());
					yield break;
				case Button button:
					if (!string.IsNullOrWhiteSpace(button.Text))
					{
						yield return ($"[{button.Text}]" + (button.IsEnabled ? string.Empty : " (disabled)"), () => ((IButtonController)button).SendClicked());
					}

					yield break;
				case ImageButton imageButton:
					yield return ($"[{imageButton.AutomationId ?? "image"}]", () => ((IButtonController)imageButton).SendClicked());
					yield break;
				case CYLATRO.MobileApp.Shared.Xamarin.CustomControls.SubMenuButton menu:
					// Its renderer opens the menu on a touch.
					yield return ($"[{menu.AutomationId}]", menu.OpenMenu);
					yield break;
				case Switch toggle:
					yield return ($"[switch] {(toggle.IsToggled ? "on" : "off")}", () => toggle.IsToggled = !toggle.IsToggled);
					yield break;
				case CheckBox checkBox:
					yield return ($"[checkbox] {(checkBox.IsChecked ? "x" : " ")}", () => checkBox.IsChecked = !checkBox.IsChecked);
					yield break;
				case Picker picker:
					var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : string.Empty;
					yield return ($"[picker] {(string.IsNullOrEmpty(picker.Title) ? picker.AutomationId : picker.Title)}: {selected} (" + string.Join(", ", picker.Items) + ")", null);
					yield break;
				case ListView listView:
					foreach (var row in Rows(listView))
					{
						yield return row;
					}

					yield break;
				case TableView tableView:
					foreach (var section in tableView.Root)
					{
						if (!string.IsNullOrEmpty(section.Title))
						{
							yield return ($"-- {section.Title} --", null);
						}

						foreach (var cell in section)
						{
							foreach (var row in CellLines(cell, null))
							{
								yield return row;
							}
						}
					}

					yield break;
			}

			var tap = TapOf(element);
			var children = ((IElementController)element).LogicalChildren;
			if (element is ContentPage { Content: { } content } && !children.Contains(content))
			{
				children = new[] { (Element)content }.ToList().AsReadOnly();
			}

			var lines = children.ToList().SelectMany(Items).Select(l => (l.Line, Tap: l.Tap ?? tap)).ToList();
			if (tap != null && lines.Count == 0)
			{
				// A tappable icon without text goes by its automation id, or that of the image in it.
				lines.Add(($"[{Descendants(element).OfType<VisualElement>().Select(v => v.AutomationId).FirstOrDefault(id => !string.IsNullOrEmpty(id)) ?? element.GetType().Name}]", tap));
			}

			for (var i = 1; i < lines.Count; i++)
			{
				// A label just before a switch names it: tapping the label toggles the switch.
				if (lines[i].Line.StartsWith("[switch]") && lines[i - 1].Tap == null)
				{
					lines[i - 1] = (lines[i - 1].Line, lines[i].Tap);
				}
			}

			foreach (var line in lines)
			{
				yield return line;
			}
		}

		private static Action TapOf(Element element)
		{
			var recognizer = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
			return recognizer == null ? null : () => recognizer.SendTapped((View)element);
		}

		private static IEnumerable<(string Line, Action Tap)> Rows(ListView listView)
		{
			var templatedItems = listView.TemplatedItems;
			if (!listView.IsGroupingEnabled)
			{
				for (var index = 0; index < templatedItems.Count; index++)
				{
					var cell = RowCell(listView, templatedItems, index);
					var rowIndex = index;
					foreach (var row in CellLines(cell, () => listView.NotifyRowTapped(rowIndex, cell)))
					{
						yield return row;
					}
				}

				yield break;
			}

			for (var groupIndex = 0; groupIndex < templatedItems.Count; groupIndex++)
			{
				var group = ((ITemplatedItemsList<Cell>)templatedItems).GetGroup(groupIndex);
				if (group.HeaderContent != null)
				{
					foreach (var row in CellLines(group.HeaderContent, null))
					{
						yield return row;
					}
				}

				for (var index = 0; index < group.Count; index++)
				{
					var cell = RowCell(listView, group, index);
					var inGroupIndex = index;
					var sectionIndex = groupIndex;
					foreach (var row in CellLines(cell, () => listView.NotifyRowTapped(sectionIndex, inGroupIndex, cell)))
					{
						yield return row;
					}
				}
			}
		}

		/// <summary>
		/// The cell of a row. A recycling list keeps no cells, its renderer does: the host keeps one per item, so that a
		/// row stays the cell that appeared.
		/// </summary>
		private static Cell RowCell(ListView listView, ITemplatedItemsList<Cell> rows, int index)
		{
			var item = rows.ListProxy[index];
			return (listView.CachingStrategy & ListViewCachingStrategy.RecycleElement) != 0 && item != null
				? RecycledCells.GetOrCreateValue(listView).GetValue(item, _ => rows[index])
				: rows[index];
		}

		private static IEnumerable<(string Line, Action Tap)> CellLines(Cell cell, Action tap)
		{
			ShownCells.Add(cell);
			switch (cell)
			{
				case TextCell textCell:
					yield return ("- " + string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrWhiteSpace(t))), tap ?? (() => textCell.Command?.Execute(textCell.CommandParameter)));
					break;
				case SwitchCell switchCell:
					yield return ($"- {switchCell.Text}: [switch] {(switchCell.On ? "on" : "off")}", () => switchCell.On = !switchCell.On);
					break;
				case EntryCell entryCell:
					yield return ($"- [entry] {entryCell.Label}: {entryCell.Text}", null);
					break;
				case ViewCell { View: { } view }:
					var lines = Items(view).ToList();
					var labels = lines.Where(l => !l.Line.StartsWith("[")).Select(l => l.Line).ToList();
					if (labels.Count > 0)
					{
						yield return ("- " + string.Join(" | ", labels), tap ?? lines.Select(l => l.Tap).FirstOrDefault(t => t != null));
					}

					foreach (var control in lines.Where(l => l.Line.StartsWith("[")))
					{
						yield return ("  " + control.Line, control.Tap);
					}

					break;
			}
		}

		/// <summary>
		/// Runs one command line; returns a message when it could not be done.
		/// </summary>
		public string Act(string line)
		{
			var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
			{
				return null;
			}

			var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0].ToLowerInvariant())
			{
				case "tap":
					return Tap(argument);
				case "type":
					return Type(argument);
				case "scan":
					// While a camera scanner view scans, the code is what its camera reads; else it comes from the scanner.
					var camera = Descendants(CurrentPage()).OfType<ZXingScannerView>().FirstOrDefault(v => v.IsScanning && v.IsAnalyzing);
					if (camera != null)
					{
						camera.RaiseScanResult(new ZXing.Result(argument, null, null, ZXing.BarcodeFormat.QR_CODE));
						return null;
					}

					_scan(argument);
					return null;
				case "back":
					return CancelDialog() || _back() ? null : "back was not handled";
				default:
					return "commands: tap TEXT[#N] | type ENTRY[#N] TEXT | scan BARCODE | back";
			}
		}

		private string Tap(string text)
		{
			switch (TopDialog())
			{
				case AlertArguments alert when Same(alert.Accept, text) || Same(alert.Cancel, text):
					CloseDialog(alert);
					alert.SetResult(Same(alert.Accept, text));
					return null;
				case ActionSheetArguments sheet:
					var choices = sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).ToList();
					var choice = choices.FirstOrDefault(b => Same(b, text)) ?? choices.FirstOrDefault(b => b.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
					if (choice != null)
					{
						CloseDialog(sheet);
						sheet.SetResult(choice);
						return null;
					}

					break;
				case PromptArguments prompt when Same(prompt.Cancel, text) || Same(prompt.Accept, text):
					CloseDialog(prompt);
					prompt.SetResult(Same(prompt.Cancel, text) ? null : string.Empty);
					return null;
			}

			if (TopDialog() != null)
			{
				// A dialog is modal: the page under it takes no taps.
				return $"nothing to tap in the dialog: {text}";
			}

			// TEXT#N: the Nth of the controls that answer to the text, in the order the page prints them.
			var asked = text;
			var nth = Regex.Match(text, @"^(.+)#(\d+)$");
			var index = nth.Success ? int.Parse(nth.Groups[2].Value) - 1 : 0;
			text = nth.Success ? nth.Groups[1].Value : text;
			var page = CurrentPage();
			var toolbarItem = ToolbarItems(page).Where(i => Same(i.Text, text)).ElementAtOrDefault(index);
			if (toolbarItem != null)
			{
				((IMenuItemController)toolbarItem).Activate();
				return null;
			}

			var items = Items(page).ToList();
			var slash = text.IndexOf('/');
			var section = slash > 0 ? items.FindIndex(i => Same(i.Line, $"-- {text.Substring(0, slash).Trim()} --")) : -1;
			if (section >= 0)
			{
				// SECTION/ROW: the row in that table section.
				items = items.Skip(section + 1).TakeWhile(i => !i.Line.StartsWith("-- ")).ToList();
				text = text.Substring(slash + 1);
			}

			// The exact line first, then the row whose first part is the text, an automation id, a line that starts with
			// the text, one that contains it.
			items = items.Where(i => i.Tap != null).ToList();
			var target = items.Where(i => Same(Plain(i.Line), text)).ElementAtOrDefault(index).Tap
				?? items.Where(i => Same(Plain(i.Line).Split(" | ")[0], text)).ElementAtOrDefault(index).Tap
				?? Descendants(page).Where(e => Same((e as VisualElement)?.AutomationId, text)).Select(TapOf).Where(t => t != null).ElementAtOrDefault(index)
				?? items.Where(i => Plain(i.Line).StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase)).ElementAtOrDefault(index).Tap
				?? items.Where(i => Plain(i.Line).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ElementAtOrDefault(index).Tap;
			if (target == null)
			{
				return $"nothing to tap: {asked}";
			}

			target();
			return null;
		}

		/// <summary>
		/// Back cancels the open dialog, as on a device: an alert answers false, an action sheet and a prompt null.
		/// </summary>
		private bool CancelDialog()
		{
			var dialog = TopDialog();
			CloseDialog(dialog);
			switch (dialog)
			{
				case AlertArguments alert:
					alert.SetResult(false);
					return true;
				case ActionSheetArguments sheet:
					sheet.SetResult(null);
					return true;
				case PromptArguments prompt:
					prompt.SetResult(null);
					return true;
				default:
					return false;
			}
		}

		private string Type(string argument)
		{
			if (TopDialog() is PromptArguments prompt && argument.StartsWith("prompt ", StringComparison.OrdinalIgnoreCase))
			{
				CloseDialog(prompt);
				prompt.SetResult(argument.Substring(7));
				return null;
			}

			if (TopDialog() != null)
			{
				return "a dialog is open: tap its choice, or back";
			}

			var page = CurrentPage();
			var inputs = Inputs(page).ToList();
			foreach (var (name, _) in inputs.OrderByDescending(i => i.Name?.Length ?? 0))
			{
				// ENTRY#N: the Nth of the inputs that answer to the name, in the order the page prints them.
				var nth = string.IsNullOrEmpty(name) || !argument.StartsWith(name, StringComparison.OrdinalIgnoreCase) ? Match.Empty : Regex.Match(argument.Substring(name.Length), @"^(?:#(\d+))? ");
				if (nth.Success)
				{
					var index = nth.Groups[1].Success ? int.Parse(nth.Groups[1].Value) - 1 : 0;
					var input = inputs.Where(i => Same(i.Name, name)).Select(i => i.Input).Distinct().ElementAtOrDefault(index);
					return input == null ? $"nothing to type into: {name}#{index + 1}" : Enter(input, argument.Substring(name.Length + nth.Length));
				}
			}

			if (inputs.Count == 1)
			{
				return Enter(inputs[0].Input, argument);
			}

			return "name the entry by its placeholder or label: " + string.Join(", ", inputs.Select(i => i.Name));
		}

		private static string Enter(Element input, string text)
		{
			switch (input)
			{
				case Entry entry:
					entry.Focus();
					entry.Text = text;
					entry.SendCompleted();
					break;
				case Editor editor:
					editor.Text = text;
					editor.SendCompleted();
					break;
				case EntryCell entryCell:
					entryCell.Text = text;
					entryCell.SendCompleted();
					break;
				case Picker picker:
					var item = picker.Items.FirstOrDefault(i => Same(i, text)) ?? picker.Items.FirstOrDefault(i => i.StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase));
					if (item == null)
					{
						return $"the picker has no item {text} (" + string.Join(", ", picker.Items) + ")";
					}

					picker.SelectedIndex = picker.Items.IndexOf(item);
					break;
			}

			return null;
		}

		/// <summary>
		/// Every visible entry, editor and picker with its name: placeholder, title, or the label just before it.
		/// </summary>
		private static IEnumerable<(string Name, Element Input)> Inputs(Element root)
		{
			string lastLabel = null;
			foreach (var element in Descendants(root))
			{
				switch (element)
				{
					case Label label:
						lastLabel = label.Text;
						break;
					case VisualElement { AutomationId: { Length: > 0 } } named when named is Entry || named is Editor || named is Picker:
						// An input without placeholder or label is also named by its automation id.
						yield return (named.AutomationId, named);
						goto default;
					default:
						break;
				}

				switch (element)
				{
					case Entry entry:
						yield return (string.IsNullOrEmpty(entry.Placeholder) ? lastLabel : entry.Placeholder, entry);
						break;
					case Editor editor:
						yield return (string.IsNullOrEmpty(editor.Placeholder) ? lastLabel : editor.Placeholder, editor);
						break;
					case Picker picker:
						yield return (string.IsNullOrEmpty(picker.Title) ? lastLabel : picker.Title, picker);
						break;
					case EntryCell entryCell:
						yield return (entryCell.Label, entryCell);
						break;
				}
			}
		}

		private static IEnumerable<Element> Descendants(Element element)
		{
			if (element is VisualElement { IsVisible: false })
			{
				yield break;
			}

			yield return element;
			IEnumerable children = ((IElementController)element).LogicalChildren;
			if (element is TableView tableView)
			{
				children = tableView.Root.SelectMany(s => s);
			}

			foreach (var child in children.OfType<Element>().ToList())
			{
				foreach (var descendant in Descendants(child))
				{
					yield return descendant;
				}
			}
		}

		private static string Plain(string line)
		{
			return line.TrimStart('-', ' ').Trim('[', ']');
		}

		private static bool Same(string a, string b)
		{
			return a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}
	}
}
