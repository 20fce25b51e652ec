/*
 * Builds a one-line preview text for one MHD/charge combination on a storage place. The line holds
 * the formatted available and reserved quantity and an "x", then a localized charge text, a
 * localized best-before text and the subset dimension where each is present, all joined by single
 * spaces. The constructor builds it with no minimum shelf life, and callers can rebuild it by
 * calling SetDetails with a threshold in days.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    using System;
    using System.Collections.Generic;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;

    public class MhdChargePreviewModel : BaseViewModel, IPreviewModel
    {
        private readonly IMengeFormatter _mengeFormatter;

        private string _details;

        private MhdCharge _model;

        public MhdChargePreviewModel(IBaseViewModelParams parameters, IMengeFormatter mengeFormatter, MhdCharge model)
            : base(parameters)
        {
            this._mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // Set through the DefinedModel setter, which also passes the model on to the base
            // Model property when it changes.
            this.DefinedModel = model ?? throw new ArgumentNullException(nameof(model));

            this.Title = string.Empty;
            this.SetDetails();
        }

        public string Title { get; }

        public string Details
        {
            get => this._details;

            set => this.Set(ref this._details, value);
        }

        public MhdCharge DefinedModel
        {
            get => this._model;

            set
            {
                if (this.Set(ref this._model, value))
                {
                    this.Model = this.DefinedModel;
                }
            }
        }

        /// <summary>
        /// Rebuilds Details from DefinedModel; mhdMinHaltbar is the number of days the best-before
        /// date must lie ahead to get the plain MHD text rather than a warning.
        /// </summary>
        public void SetDetails(int mhdMinHaltbar = 0)
        {
            List<string> details = new List<string>
            {
                this._mengeFormatter.FormatMengeAufPlatz(this.DefinedModel.AnzahlVerfuegbar, this.DefinedModel.AnzahlReserviert),
                "x",
            };

            if (!string.IsNullOrEmpty(this.DefinedModel.Charge))
            {
                var chargeText = this.LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Charge", this.DefinedModel.Charge);
                details.Add(chargeText);
            }

            // A date in year 1, such as default(DateTime), counts as having no best-before date
            // and adds no text.
            if (this.DefinedModel.Mhd.Year > 1)
            {
                var mhd = this.DefinedModel.Mhd;
                var mhdString = this.DateTimeFormatter.ToShortDate(mhd);
                // Whole days from today: an MHD 5 days ahead with mhdMinHaltbar 7 selects the
                // spoiled_days key, and yesterday gives -1 and the spoiled key. With the default
                // of 0 the spoiled_days branch is never reached, because negative values and zero
                // are caught first.
                var mhdDifference = (mhd - this.CurrentDateProvider.Today).Days;
                string resourceKey;
                if (mhdDifference < 0)
                {
                    resourceKey = "ArtikelAufPlatz_MhdChargeCombination_Mhd_spoiled";
                }
                else if (mhdDifference == 0)
                {
                    resourceKey = "ArtikelAufPlatz_MhdChargeCombination_Mhd_spoiled_today";
                }
                else if (mhdDifference < mhdMinHaltbar)
                {
                    resourceKey = "ArtikelAufPlatz_MhdChargeCombination_Mhd_spoiled_days";
                }
                else
                {
                    resourceKey = "ArtikelAufPlatz_MhdChargeCombination_Mhd";
                }

                // Every key receives both the short date and the day difference as format
                // arguments.
                var mhdText = this.LocalizationProvider.Localize(resourceKey, mhdString, mhdDifference);
                details.Add(mhdText);
            }

            if (!string.IsNullOrEmpty(this.DefinedModel.SubsetDimension))
            {
                var subsetDimension = this.DefinedModel.SubsetDimension;
                details.Add(subsetDimension);
            }

            this.Details = string.Join(" ", details);
        }
    }
}
