/*
 * Wraps one BoxPlatzAllInfo for the box list: a title, a detail text and a mark flag that the list
 * toggles and counts. The title and detail text are built once in the constructor from the model,
 * the quantity formatter and the status formatter. Later changes to BoxPlatz do not update them.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxPlatzAllInfoViewModel : BaseViewModel
    {
        public BoxPlatzAllInfoViewModel(
            IBaseViewModelParams parameters,
            BoxPlatzAllInfo boxPlatz,
            IMengeFormatter mengeFormatter,
            IBoxPlatzStatusFormatter boxPlatzStatusFormatter)
            : base(parameters)
        {
            // Both formatters are checked before use, and boxPlatz is checked where it is first
            // read.
            if (mengeFormatter == null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            if (boxPlatzStatusFormatter == null)
            {
                throw new ArgumentNullException(nameof(boxPlatzStatusFormatter));
            }

            BoxPlatz = boxPlatz ?? throw new ArgumentNullException(nameof(boxPlatz));
            Model = boxPlatz;
            // An empty or null Bestellung selects the plain box title; any other value selects the
            // title with the order. Both keys receive BoxPlatzId and Bestellung.
            Title = string.IsNullOrEmpty(boxPlatz.Bestellung)
                ? LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Title", boxPlatz.BoxPlatzId, boxPlatz.Bestellung)
                : LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Mit_Bestellung_Title", boxPlatz.BoxPlatzId, boxPlatz.Bestellung);

            var menge = mengeFormatter.FormatMenge(boxPlatz.IstMengeInBox);
            var zielMenge = mengeFormatter.FormatMenge(boxPlatz.SollMengeInBox);
            var mengenInfo = LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Mengen", menge, zielMenge);
            var statusAnzeige = boxPlatzStatusFormatter.FormatEnum(boxPlatz.Status);

            // The two newlines leave one blank line between the actual/target quantity line and
            // the status text.
            DetailText = mengenInfo + Environment.NewLine + Environment.NewLine + statusAnzeige;
        }

        public string Title { get; }

        public string DetailText { get; }

        /// <summary>
        /// Can be replaced, but Title and DetailText still show the box given to the constructor.
        /// </summary>
        public BoxPlatzAllInfo BoxPlatz { get; set; }

        private bool _isMarked;

        public bool IsMarked
        {
            get => _isMarked;
            set => Set(ref _isMarked, value);
        }
    }
}
