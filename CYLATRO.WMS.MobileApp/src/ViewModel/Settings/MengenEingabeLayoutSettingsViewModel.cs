/*
 * Lets the user choose the quantity input layout from three localized names. The chosen list
 * position is written straight into the shared settings as a layout enum value. Changes to that
 * setting from anywhere are passed back as LayoutIndex changes, which keeps the picker in step.
 * The subscription lasts from construction until Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MengenEingabeLayoutSettingsViewModel :
        PageViewModel
    {
        private readonly ISettingsDomain _domainModel;

        public MengenEingabeLayoutSettingsViewModel(
            IPageViewModelParams parameters,
            ISettingsDomain domainModel)
            : base(parameters)
        {
            _domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            ArtikelEingabe = CreateSubViewModel<StandardArtikelEingabeViewModel>();

            Title = LocalizationProvider.Localize("MengenEingabeLayoutSettings_Title");
            // The entry order must match the numeric enum values, because LayoutIndex converts by
            // plain casts in both directions. Picking the second entry stores
            // (MengenEingabeLayout)1, and a stored value of 2 selects the third entry.
            Layouts = new ObservableCollection<string>()
            {
                LocalizationProvider.Localize("MengenEingabeLayout_Layout1"),
                LocalizationProvider.Localize("MengenEingabeLayout_Layout2"),
                LocalizationProvider.Localize("MengenEingabeLayout_Layout3"),
            };
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;
        }

        public ObservableCollection<string> Layouts { get; }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        public int LayoutIndex
        {
            get
            {
                return (int)SettingsData.EingabeLayout;
            }
            set
            {
                SettingsData.EingabeLayout = (MengenEingabeLayout) value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the handler pairs with the subscription in the constructor, so a disposed
            // page no longer receives settings changes.
            SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            base.Dispose(disposing);
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only EingabeLayout changes are relayed; any other settings change is ignored here.
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout)))
            {
                OnPropertyChanged(nameof(LayoutIndex));
            }
        }
    }
}
