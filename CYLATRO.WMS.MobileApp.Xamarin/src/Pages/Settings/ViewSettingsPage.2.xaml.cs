/*
 * Links named controls of the settings page to properties of the ViewSettingsViewModel through
 * small static getter and setter functions. Value getters return a tuple of the value read and a
 * flag. The flag is false, with null or the type's default as the value, when the view model is
 * null, or, for stored settings, when its SettingsData object is null. A caller can therefore tell
 * a missing source apart from a real false, zero or null. Setters follow the same path and drop
 * the value when it is null, while the BindingContext getters name the object a binding resolves
 * against: the view model or its SettingsData.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewSettingsPage : ViewModelContentPage
    {
		#region --------------- binding accessors ---------------
		/// <summary>
		/// Reads the page title from the view model. A null view model yields (null, false) rather
		/// than throwing, so the false flag, not the null string, signals that the source was
		/// absent.
		/// </summary>
		private static (string return0, bool localVal0) __Get_Main_Title(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef126 = __this__;
			return ((object)targetRef126 != null ? (targetRef126.Title, true) : (null, false));
		}

		/// <summary>
		/// Writes a title back to the view model. With a null view model the value is dropped
		/// silently, which is the same case the getter reports with its false flag.
		/// </summary>
		private static void __Set_Main_Title(ViewSettingsViewModel __this__, string __value__){
			var sender = __this__;
			ViewSettingsViewModel targetRef127 = __this__;
			if ((object)targetRef127 != null)
				targetRef127.Title = __value__;
		}

		/// <summary>
		/// Names the view model itself as the source object for the title binding. There is no null
		/// check, so a null view model comes back as null.
		/// </summary>
		private static object __Get_Main_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Supplies the search box switch caption from SearchBoxTitle. Only a getter is defined
		/// here for it, so nothing in this group writes the caption back.
		/// </summary>
		private static (string return0, bool localVal0) __Get_SearchBoxSwitch_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef128 = __this__;
			return ((object)targetRef128 != null ? (targetRef128.SearchBoxTitle, true) : (null, false));
		}

		private static object __Get_SearchBoxSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Supplies the switch description from SearchBoxDescription, giving the same (null, false)
		/// result as the title when the view model is null.
		/// </summary>
		private static (string return0, bool localVal0) __Get_SearchBoxSwitch_Description(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef129 = __this__;
			return ((object)targetRef129 != null ? (targetRef129.SearchBoxDescription, true) : (null, false));
		}

		/// <summary>
		/// Each bound property of the switch (text, description and on state) has its own context
		/// accessor, numbered in that order, and all three resolve to the view model.
		/// </summary>
		private static object __Get_SearchBoxSwitch_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// The switch state lives on the nested SettingsData object, so the getter checks two
		/// levels, first the view model and then SettingsData. A view model whose SettingsData is
		/// null yields (false, false), which differs from (false, true) when the setting is simply
		/// off.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_SearchBoxSwitch_On(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.SearchBoxEnabled, true) : (default(bool), false));
		}

		/// <summary>
		/// Stores the toggled state in SettingsData.SearchBoxEnabled. If either the view model or
		/// SettingsData is null, the toggle is not kept.
		/// </summary>
		private static void __Set_SearchBoxSwitch_On(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.SearchBoxEnabled = __value__;
		}

		private static object __Get_SearchBoxSwitch_BindingContext2(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Returns SettingsData itself as a binding source, unlike its neighbours, which return the
		/// view model. A binding resolved through it sees the settings object directly.
		/// </summary>
		private static object __Get_ProductArivalProductImageSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// Row visibility comes from the view model flag SearchBoxSwitchVisible, not from
		/// SettingsData, so only a null view model makes it report (false, false).
		/// </summary>
		private static (bool return0, bool localVal0) __Get_SearchBoxSwitchContainer_IsVisible(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef130 = __this__;
			return ((object)targetRef130 != null ? (targetRef130.SearchBoxSwitchVisible, true) : (default(bool), false));
		}

		private static object __Get_SearchBoxSwitchContainer_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// The manufacturer logo switch follows the search box pattern: caption and description
		/// come from view model text properties, while the on state comes from SettingsData.
		/// </summary>
		private static (string return0, bool localVal0) __Get_HerstellerLogoSwitch_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef131 = __this__;
			return ((object)targetRef131 != null ? (targetRef131.HerstellerLogoTitle, true) : (null, false));
		}

		private static object __Get_HerstellerLogoSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static (string return0, bool localVal0) __Get_HerstellerLogoSwitch_Description(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef132 = __this__;
			return ((object)targetRef132 != null ? (targetRef132.HerstellerLogoDescription, true) : (null, false));
		}

		private static object __Get_HerstellerLogoSwitch_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Reads HerstellerLogoVisible. The IsVisible getters of the size and opacity containers
		/// below read this same property.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_HerstellerLogoSwitch_On(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.HerstellerLogoVisible, true) : (default(bool), false));
		}

		/// <summary>
		/// Writes HerstellerLogoVisible only when both the view model and SettingsData exist,
		/// matching the two-level check of the getter.
		/// </summary>
		private static void __Set_HerstellerLogoSwitch_On(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.HerstellerLogoVisible = __value__;
		}

		private static object __Get_HerstellerLogoSwitch_BindingContext2(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Returns SettingsData as the source for the size switch, so bindings under it resolve
		/// against the settings object rather than the view model.
		/// </summary>
		private static object __Get_HerstellerLogoSizeSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// The size description text comes from the view model, so it stays readable even while
		/// SettingsData is null.
		/// </summary>
		private static (string return0, bool localVal0) __Get_HerstellerLogoSizeDescriptionLabel_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef133 = __this__;
			return ((object)targetRef133 != null ? (targetRef133.HerstellerLogoSizeDescription, true) : (null, false));
		}

		private static object __Get_HerstellerLogoSizeDescriptionLabel_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// The slider value is carried as an int, matching HerstellerLogoSize. A null SettingsData
		/// yields (0, false) rather than an actual size of zero.
		/// </summary>
		private static (int return0, bool localVal0) __Get_HerstellerLogoSizeSlider_Value(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.HerstellerLogoSize, true) : (default(int), false));
		}

		/// <summary>
		/// Stores the slider position in HerstellerLogoSize without any range check here, so
		/// whatever int arrives is written.
		/// </summary>
		private static void __Set_HerstellerLogoSizeSlider_Value(ViewSettingsViewModel __this__, int __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.HerstellerLogoSize = __value__;
		}

		private static object __Get_HerstellerLogoSizeSlider_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static object __Get_HerstellerLogoSizeContainer_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// Container visibility reads HerstellerLogoVisible, the flag set by the logo switch.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_HerstellerLogoSizeContainer_IsVisible(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.HerstellerLogoVisible, true) : (default(bool), false));
		}

		/// <summary>
		/// This setter also writes HerstellerLogoVisible, the same property the logo switch sets,
		/// so the switch getter afterwards reads the value written here.
		/// </summary>
		private static void __Set_HerstellerLogoSizeContainer_IsVisible(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.HerstellerLogoVisible = __value__;
		}

		private static object __Get_HerstellerLogoSizeContainer_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Returns SettingsData as the source for the opacity switch, in the same way as the size
		/// switch above.
		/// </summary>
		private static object __Get_ProductImageOpacitySwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// The label text comes from HerstellerLogoOpacityDescription on the view model. A null
		/// view model gives (null, false).
		/// </summary>
		private static (string return0, bool localVal0) __Get_ProductImageOpacityDescriptionLabel_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef134 = __this__;
			return ((object)targetRef134 != null ? (targetRef134.HerstellerLogoOpacityDescription, true) : (null, false));
		}

		private static object __Get_ProductImageOpacityDescriptionLabel_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Opacity is held as an int in SettingsData.HerstellerLogoOpacity. As with the size
		/// slider, a missing SettingsData yields (0, false).
		/// </summary>
		private static (int return0, bool localVal0) __Get_ProductImageOpacitySlider_Value(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.HerstellerLogoOpacity, true) : (default(int), false));
		}

		/// <summary>
		/// Writes the slider value to HerstellerLogoOpacity without a range check, and only when
		/// SettingsData exists.
		/// </summary>
		private static void __Set_ProductImageOpacitySlider_Value(ViewSettingsViewModel __this__, int __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.HerstellerLogoOpacity = __value__;
		}

		private static object __Get_ProductImageOpacitySlider_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static object __Get_ProductImageOpacityContainer_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// Opacity row visibility reads HerstellerLogoVisible too, so the size and opacity rows
		/// share one flag and report the same value.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_ProductImageOpacityContainer_IsVisible(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.HerstellerLogoVisible, true) : (default(bool), false));
		}

		/// <summary>
		/// Writing here changes HerstellerLogoVisible, and with it the value read by the logo
		/// switch and by the size container getter.
		/// </summary>
		private static void __Set_ProductImageOpacityContainer_IsVisible(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.HerstellerLogoVisible = __value__;
		}

		private static object __Get_ProductImageOpacityContainer_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// The sort container binds against SettingsData, while its label and list accessors below
		/// use the view model.
		/// </summary>
		private static object __Get_NachschubSortContainer_BindingContext(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// The heading text comes from NachschubSortTitle, while the separate label below gets
		/// NachschubSortDescription.
		/// </summary>
		private static (string return0, bool localVal0) __Get_NachschubSortDescription_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef135 = __this__;
			return ((object)targetRef135 != null ? (targetRef135.NachschubSortTitle, true) : (null, false));
		}

		private static object __Get_NachschubSortDescription_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static (string return0, bool localVal0) __Get_NachschubSortDescriptionLabel_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef136 = __this__;
			return ((object)targetRef136 != null ? (targetRef136.NachschubSortDescription, true) : (null, false));
		}

		private static object __Get_NachschubSortDescriptionLabel_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Supplies the choices as an ObservableRangeCollection of EnumViewModel entries, each
		/// pairing a NachschubSortierung value with its formatter type. The getter hands back the
		/// collection object the view model holds.
		/// </summary>
		private static (CYLATRO.MobileApp.Shared.Core.Model.ObservableRangeCollection<CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.NachschubSortierung, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubSortierungFormatter>> return0, bool localVal0) __Get_NachschubSortList_ItemsSource(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef137 = __this__;
			return ((object)targetRef137 != null ? (targetRef137.NachschubSortItems, true) : (null, false));
		}

		private static object __Get_NachschubSortList_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// This null test has no object cast, so any equality operator declared for the view model
		/// type would take part. A null view model gives (null, false), while a valid view model
		/// with no selection gives (null, true).
		/// </summary>
		private static (CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.NachschubSortierung, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubSortierungFormatter> return0, bool localVal0) __Get_NachschubSortList_SelectedItem(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef138 = __this__;
			return (targetRef138 != null ? (targetRef138.SelectedNachschubSortItem, true) : (default(CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.NachschubSortierung, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubSortierungFormatter>), false));
		}

		/// <summary>
		/// Writes the chosen entry into SelectedNachschubSortItem on the view model. This accessor
		/// does not touch SettingsData.
		/// </summary>
		private static void __Set_NachschubSortList_SelectedItem(ViewSettingsViewModel __this__, CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.NachschubSortierung, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubSortierungFormatter> __value__){
			var sender = __this__;
			ViewSettingsViewModel targetRef139 = __this__;
			if (targetRef139 != null)
				targetRef139.SelectedNachschubSortItem = __value__;
		}

		private static object __Get_NachschubSortList_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// The sort direction heading reads NachschubSortDirectionDescription from the view model.
		/// </summary>
		private static (string return0, bool localVal0) __Get_NachschubSortDirectionDescription_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef140 = __this__;
			return ((object)targetRef140 != null ? (targetRef140.NachschubSortDirectionDescription, true) : (null, false));
		}

		private static object __Get_NachschubSortDirectionDescription_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Direction choices are EnumViewModel entries over SortDirection with their own formatter
		/// type, kept separate from the sort field list.
		/// </summary>
		private static (CYLATRO.MobileApp.Shared.Core.Model.ObservableRangeCollection<CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.SortDirection, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ISortDirectionFormatter>> return0, bool localVal0) __Get_NachschubSortDirectionList_ItemsSource(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef142 = __this__;
			return ((object)targetRef142 != null ? (targetRef142.NachschubSortDirectionItems, true) : (null, false));
		}

		private static object __Get_NachschubSortDirectionList_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Same comparison as the sort selection getter: a null view model gives (null, false), and
		/// an empty selection on a live view model gives (null, true).
		/// </summary>
		private static (CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.SortDirection, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ISortDirectionFormatter> return0, bool localVal0) __Get_NachschubSortDirectionList_SelectedItem(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef143 = __this__;
			return (targetRef143 != null ? (targetRef143.SelectedNachschubSortDirectionItem, true) : (default(CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.SortDirection, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ISortDirectionFormatter>), false));
		}

		/// <summary>
		/// Stores the chosen direction on the view model, skipping the write only when the view
		/// model is null.
		/// </summary>
		private static void __Set_NachschubSortDirectionList_SelectedItem(ViewSettingsViewModel __this__, CYLATRO.WMS.MobileApp.ViewModel.Components.EnumViewModel<CYLATRO.WMS.MobileApp.Model.SortDirection, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ISortDirectionFormatter> __value__){
			var sender = __this__;
			ViewSettingsViewModel targetRef144 = __this__;
			if (targetRef144 != null)
				targetRef144.SelectedNachschubSortDirectionItem = __value__;
		}

		private static object __Get_NachschubSortDirectionList_BindingContext1(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static (string return0, bool localVal0) __Get_NachschubPlatzSortDescription_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef145 = __this__;
			return ((object)targetRef145 != null ? (targetRef145.NachschubPlatzSortDescription, true) : (null, false));
		}

		private static object __Get_NachschubPlatzSortDescription_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Reads NachschubPlatzSortEinlagerungsdatumEnabled from SettingsData, returning (false,
		/// false) when SettingsData is null.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_NachschubPlatzSortEinlagerungsdatumSwitch_On(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.NachschubPlatzSortEinlagerungsdatumEnabled, true) : (default(bool), false));
		}

		/// <summary>
		/// Writes the flag only when both the view model and SettingsData exist.
		/// </summary>
		private static void __Set_NachschubPlatzSortEinlagerungsdatumSwitch_On(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.NachschubPlatzSortEinlagerungsdatumEnabled = __value__;
		}

		/// <summary>
		/// This switch has two context accessors that resolve to different objects: this one
		/// returns the view model, and the next returns SettingsData.
		/// </summary>
		private static object __Get_NachschubPlatzSortEinlagerungsdatumSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		private static object __Get_NachschubPlatzSortEinlagerungsdatumSwitch_BindingContext1(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// The description text comes from NachschubMhdHandlingDescription on the view model.
		/// </summary>
		private static (string return0, bool localVal0) __Get_MhdHandlingDescription_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef146 = __this__;
			return ((object)targetRef146 != null ? (targetRef146.NachschubMhdHandlingDescription, true) : (null, false));
		}

		private static object __Get_MhdHandlingDescription_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// Reads NachschubMhdEnabled from SettingsData, returning (false, false) when SettingsData
		/// is null so that a missing source is not mistaken for off.
		/// </summary>
		private static (bool return0, bool localVal0) __Get_MhdHandlingSwitch_On(ViewSettingsViewModel __this__){
			var sender = __this__;
			return ((sender != null ? sender.SettingsData : null) != null ? (__this__.SettingsData.NachschubMhdEnabled, true) : (default(bool), false));
		}

		/// <summary>
		/// Stores the switch state in NachschubMhdEnabled, and does nothing when the view model or
		/// SettingsData is null.
		/// </summary>
		private static void __Set_MhdHandlingSwitch_On(ViewSettingsViewModel __this__, bool __value__){
			var sender = __this__;
			if ((sender != null ? sender.SettingsData : null) != null)
				__this__.SettingsData.NachschubMhdEnabled = __value__;
		}

		private static object __Get_MhdHandlingSwitch_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// As with the storage-date switch, the second context accessor returns SettingsData rather
		/// than the view model.
		/// </summary>
		private static object __Get_MhdHandlingSwitch_BindingContext1(ViewSettingsViewModel __this__){
			return __this__.SettingsData;
		}

		/// <summary>
		/// The pick sort heading reads PickSortTitle, while the label below reads
		/// PickSortDescription.
		/// </summary>
		private static (string return0, bool localVal0) __Get_PickSortDescription_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef147 = __this__;
			return ((object)targetRef147 != null ? (targetRef147.PickSortTitle, true) : (null, false));
		}

		private static object __Get_PickSortDescription_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		/// <summary>
		/// A null view model yields (null, false), the same as the other text getters.
		/// </summary>
		private static (string return0, bool localVal0) __Get_PickSortDescriptionLabel_Text(ViewSettingsViewModel __this__){
			var sender = __this__;
			ViewSettingsViewModel targetRef148 = __this__;
			return ((object)targetRef148 != null ? (targetRef148.PickSortDescription, true) : (null, false));
		}

		private static object __Get_PickSortDescriptionLabel_BindingContext(ViewSettingsViewModel __this__){
			return __this__;
		}

		#endregion
	}
}
