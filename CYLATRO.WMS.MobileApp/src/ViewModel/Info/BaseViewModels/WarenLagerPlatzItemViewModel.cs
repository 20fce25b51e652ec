/*
 * Builds a search result row for a storage place, with a localized title containing its name and
 * details showing its formatted type.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
    using System;

    public class WarenLagerPlatzItemViewModel : PreviewModel<WarenLagerPlatz>
    {
        private readonly IWarenLagerPlatzTypFormatter _warenLagerPlatzTypFormatter;

        public WarenLagerPlatzItemViewModel(IBaseViewModelParams parameters, WarenLagerPlatz lagerPlatz, IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter)
            : base(parameters, lagerPlatz)
        {
            this._warenLagerPlatzTypFormatter = warenLagerPlatzTypFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));

            // Details are built once at construction, after the formatter is stored.
            this.UpdateDetails();
        }

        /// <inheritdoc />
        protected override string GetDetails()
        {
            // The details are only the display text of the place's type.
            return this._warenLagerPlatzTypFormatter?.FormatEnum(this.DefinedModel.Typ);
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            // The title is the place name inserted into a localized format string.
            return this.LocalizationProvider.Localize("Info_Search_LagerPlatz_Title", this.DefinedModel.Name);
        }
    }
}
