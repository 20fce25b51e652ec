/*
 * A group header for one storage place during picking; its children are MHD/charge previews.
 * UpdateItemsWithFilter filters the place's charges by minimum remaining shelf life and an
 * excluded subset, and creates a preview for each remaining charge. It then recomputes the place's
 * current and reserved totals and rebuilds the title. IsActive and IsChecked depend on those
 * recomputed totals. UpdateItems runs it with defaults, so no charge is filtered out.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using System;
using System.Collections.Generic;
using System.Linq;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class WarenLagerPlatzArtikelWithMhdChargePreviewModel
        : ListGroupHeaderViewModel<MhdChargePreviewModel>
    {
        private readonly IWarenLagerPlatzStatusFormatter _statusFormatter;
        private string _title;
        private LagerPlatzForKommissionierung _model;
        private bool _isChecked;

        public WarenLagerPlatzArtikelWithMhdChargePreviewModel(
            IBaseViewModelParams parameters,
            IWarenLagerPlatzStatusFormatter statusFormatter,
            LagerPlatzForKommissionierung model)
            : base(parameters)
        {
            _statusFormatter = statusFormatter;
            DefinedModel = model;

            UpdateTitle();
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        /// <summary>
        /// Reads the totals as left by the last UpdateItemsWithFilter, not the original model
        /// values.
        /// </summary>
        public bool IsActive => DefinedModel.Status == LagerPlatzStatus.Active
            && DefinedModel.AnzahlAktuell > decimal.Zero;

        public bool IsChecked
        {
            // An inactive place always reads as unchecked. The stored flag is kept, so it reads
            // true again once the place becomes active.
            get => _isChecked && IsActive;
            set => Set(ref _isChecked, value);
        }

        public LagerPlatzForKommissionierung DefinedModel
        {
            get => _model;
            set
            {
                // Model is mirrored only when Set reports that the value actually changed.
                if (Set(ref _model, value))
                {
                    Model = DefinedModel;
                }
            }
        }

        public override void UpdateItems() => UpdateItemsWithFilter();

        public void UpdateItemsWithFilter(
            int minHaltbar = default,
            bool auchAngelaufen = false, 
            string selectedSubsetNumber = null,
            bool filterMhd = false)
        {
            var results = new List<MhdChargePreviewModel>();
            // With no children, the totals and title are not recomputed, and an empty item list is
            // set.
            if (DefinedModel.Children.Count > 0)
            {
                // If filterMhd is false, shelf life is ignored. Charges without an MHD (at or
                // below MinValue) always pass. Otherwise, with minHaltbar 10, a charge expiring in
                // 7 days is dropped. Charges whose SubsetNumber equals selectedSubsetNumber are
                // always dropped.
                var charges = DefinedModel.Children
                    .Where(c =>
                        ((!filterMhd
                            || c.Mhd <= DateTime.MinValue
                            || (c.Mhd - CurrentDateProvider.Today).Days >= minHaltbar)
                        && (selectedSubsetNumber == null 
                            || c.SubsetNumber != selectedSubsetNumber)));

                // The totals are reset before summing, so repeated calls do not accumulate.
                DefinedModel.AnzahlAktuell = decimal.Zero;
                DefinedModel.AnzahlReserviert = decimal.Zero;
                foreach (var mhdCharge in charges)
                {
                    var mhdChargePreviewModel = CreateViewModel<MhdChargePreviewModel>(mhdCharge);
                    results.Add(mhdChargePreviewModel);
                    mhdChargePreviewModel.SetDetails(minHaltbar);

                    var hasMhd = mhdCharge.Mhd > DateTime.MinValue;
                    // TimeSpan.Days drops partial days, so 6.9 days counts as 6.
                    var mhdDiff = (mhdCharge.Mhd - CurrentDateProvider.Today).Days;
                    // This is checked apart from the filter. With filterMhd false and minHaltbar
                    // 10, a charge expiring in 7 days is listed but adds to the totals only if
                    // auchAngelaufen is true.
                    if (!hasMhd || mhdDiff >= minHaltbar || auchAngelaufen)
                    {
                        DefinedModel.AnzahlAktuell += mhdCharge.AnzahlVerfuegbar;
                        DefinedModel.AnzahlReserviert += mhdCharge.AnzahlReserviert;
                    }
                }

                UpdateTitle();
            }

            SetItems(results);
        }

        private void UpdateTitle()
        {
            var baseTitle = LocalizationProvider.Localize(
                "Info_Artikel_Lagerplatz_Platz_Menge_Title",
                MengeFormatter.FormatMengeAufPlatz(DefinedModel.AnzahlAktuell, DefinedModel.AnzahlReserviert),
                DefinedModel.Name
                );

            // A non-active place gets its formatted status appended in parentheses.
            Title = DefinedModel.Status == LagerPlatzStatus.Active
                ? baseTitle
                : $"{baseTitle} ({_statusFormatter.FormatEnum(DefinedModel.Status)})";
        }
    }
}
