/*
 * List item for a storage location together with its total quantity. It shows the name and
 * formatted amount as its text and the formatted status as its detail.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class WarenLagerPlatzWithMengeViewModel : BaseViewModel
    {
        public WarenLagerPlatzWithMengeViewModel(
            IBaseViewModelParams parameters,
            WarenLagerPlatzWithMenge platz,
            IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter,
            IMengeFormatter mengeFormatter) : base(parameters)
        {
            // A null location fails construction, and the same object is then exposed both as
            // Platz and as the base Model.
            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            Model = platz;
            var menge = mengeFormatter.FormatMenge(platz.MengeGesamt);
            // For example, location "A1" with a total of 5 gives "A1 (5)", with the number as
            // formatted by the formatter.
            Text = $"{platz.Name} ({menge})";
            DetailText = warenLagerPlatzStatusFormatter.FormatEnum(platz.Status);
        }

        public string Text { get; }

        public string DetailText { get; }

        public WarenLagerPlatzWithMenge Platz { get; set; }
    }
}
