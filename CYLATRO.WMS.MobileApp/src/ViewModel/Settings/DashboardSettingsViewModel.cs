/*
 * Backs the dashboard settings page. The constructor fills read-only localized captions and builds
 * two option lists, one of TimeInterval values and one of WidgetType values, each wrapped in an
 * EnumViewModel. The selection properties connect those lists to the shared SettingsData. Getters
 * look up the list entry that matches the value stored in SettingsData, and setters write the
 * chosen enum value back into the matching section. The Auftrag and Paket step selections also
 * rebuild a localized interval description through the injected time interval formatter.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class DashboardSettingsViewModel : PageViewModel
    {
        /// <summary>
        /// Used only to turn a selected TimeInterval into text for the two interval descriptions.
        /// </summary>
        private readonly ITimeIntervalFormatter _timeIntervalFormatter;

        public DashboardSettingsViewModel(IPageViewModelParams parameters, ITimeIntervalFormatter timeIntervalFormatter) : base(parameters)
        {
            // Null is rejected here, so the step setters can call the formatter without further
            // checks.
            _timeIntervalFormatter = timeIntervalFormatter ?? throw new ArgumentNullException(nameof(timeIntervalFormatter));

            Title = LocalizationProvider.Localize("Settings_Dashboard_Title");
            PicklisteTitle = LocalizationProvider.Localize("Settings_Dashboard_Pickliste_Title");
            PaketTitle = LocalizationProvider.Localize("Settings_Dashboard_Paket_Title");
            AuftragTitle = LocalizationProvider.Localize("Settings_Dashboard_Auftrag_Title");
            InventurTitle = LocalizationProvider.Localize("Settings_Dashboard_Inventur_Title");
            VersandboxenTitle = LocalizationProvider.Localize("Settings_Dashboard_Versandboxen_Title");
            PickwagenTitle = LocalizationProvider.Localize("Settings_Dashboard_Pickwagen_Title");
            VisibleTitle = LocalizationProvider.Localize("Settings_Dashboard_Visible_Title");
            VisibleDescription = LocalizationProvider.Localize("Settings_Dashboard_Visible_Description");
            ListVisibleTitle = LocalizationProvider.Localize("Settings_Dashboard_ListVisible_Title");
            ListVisibleDescription = LocalizationProvider.Localize("Settings_Dashboard_ListVisible_Description");
            IntervalTitle = LocalizationProvider.Localize("Settings_Dashboard_Interval_Title");
            StepsTitle = LocalizationProvider.Localize("Settings_Dashboard_Steps_Title");
            StepsDescription = LocalizationProvider.Localize("Settings_Dashboard_Steps_Description");
            WidgetTypeTitle = LocalizationProvider.Localize("Settings_Dashboard_WidgetType_Title");
            WidgetTypeDescription = LocalizationProvider.Localize("Settings_Dashboard_WidgetType_Description");

            // Both lists are built once and never replaced, so the Selected getters below can
            // search them. Each getter relies on its list holding an entry for every value
            // SettingsData can contain.
            StepsItems = this.GetAllEnumViewModels<TimeInterval, ITimeIntervalFormatter>();
            WidgetTypeItems = this.GetAllEnumViewModels<WidgetType, IWidgetTypeFormatter>();
        }

        public string PicklisteTitle { get; }
        public string PaketTitle { get; }
        public string AuftragTitle { get; }
        public string InventurTitle { get; }
        public string VersandboxenTitle { get; }
        public string PickwagenTitle { get; }
        public string VisibleTitle { get; }
        public string VisibleDescription { get; }
        public string ListVisibleTitle { get; }
        public string ListVisibleDescription { get; }
        public string IntervalTitle { get; }
        public string StepsTitle { get; }
        public string StepsDescription { get; }
        public string WidgetTypeTitle { get; }
        public string WidgetTypeDescription { get; }

        public ObservableRangeCollection<EnumViewModel<TimeInterval, ITimeIntervalFormatter>> StepsItems { get; }
        public ObservableRangeCollection<EnumViewModel<WidgetType, IWidgetTypeFormatter>> WidgetTypeItems { get; }

        /// <summary>
        /// Written only by the SelectedPaketStep setter, so it holds null until a step is chosen
        /// through that property.
        /// </summary>
        private string _paketIntervalDescription;
        public string PaketIntervalDescription
        {
            get
            {
                return _paketIntervalDescription;
            }
            private set
            {
                Set(ref _paketIntervalDescription, value);
            }
        }

        private string _auftragIntervalDescription;
        public string AuftragIntervalDescription
        {
            get
            {
                return _auftragIntervalDescription;
            }
            private set
            {
                Set(ref _auftragIntervalDescription, value);
            }
        }

        public EnumViewModel<TimeInterval, ITimeIntervalFormatter> SelectedAuftragStep
        {
            // First throws InvalidOperationException when no entry matches, so the step kept in
            // SettingsData.Auftrag must be one of the listed TimeInterval values.
            get => StepsItems.First(s => s.EnumValue == SettingsData.Auftrag.Step);
            set
            {
                // A null value is ignored, leaving both the stored step and the description
                // unchanged.
                if (value is not null)
                {
                    SettingsData.Auftrag.Step = value.EnumValue;
                    // Rebuilt on every non-null assignment, even when the same step is chosen
                    // again, so the text always follows the step just stored. The formatted
                    // interval fills the argument of the Settings_Dashboard_Interval_Description
                    // resource.
                    AuftragIntervalDescription = LocalizationProvider.Localize("Settings_Dashboard_Interval_Description", _timeIntervalFormatter.FormatEnum(value.EnumValue));
                }
            }
        }

        /// <summary>
        /// Mirrors SelectedAuftragStep, but reads and writes SettingsData.Paket and updates
        /// PaketIntervalDescription.
        /// </summary>
        public EnumViewModel<TimeInterval, ITimeIntervalFormatter> SelectedPaketStep
        {
            get => StepsItems.First(s => s.EnumValue == SettingsData.Paket.Step);
            set
            {
                if (value is not null)
                {
                    SettingsData.Paket.Step = value.EnumValue;
                    PaketIntervalDescription = LocalizationProvider.Localize("Settings_Dashboard_Interval_Description", _timeIntervalFormatter.FormatEnum(value.EnumValue));
                }
            }
        }

        /// <summary>
        /// Widget type selections work like the step selections but have no description. The getter
        /// needs a matching entry in WidgetTypeItems, and the setter stores only non-null choices.
        /// </summary>
        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedPicklisteWidgetType
        {
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Pickliste.WidgetType);
            set
            {
                if (value is not null)
                {
                    SettingsData.Pickliste.WidgetType = value.EnumValue;
                }
            }
        }

        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedVersandboxWidgetType
        {
            // Backed by SettingsData.Versandboxen and follows the same lookup and null rule as the
            // other widget type selections.
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Versandboxen.WidgetType);
            set
            {
                if (value is not null)
                {
                    SettingsData.Versandboxen.WidgetType = value.EnumValue;
                }
            }
        }

        public EnumViewModel<WidgetType, IWidgetTypeFormatter> SelectedPickwagenWidgetType
        {
            get => WidgetTypeItems.First(s => s.EnumValue == SettingsData.Pickwagen.WidgetType);
            set
            {
                if (value is not null)
                {
                    SettingsData.Pickwagen.WidgetType = value.EnumValue;
                }
            }
        }
    }
}
