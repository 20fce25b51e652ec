/*
 * Titles an empty storage-place suggestion with its name. When the total count is not zero, the
 * formatted total and reserved counts are added in parentheses. Details is set to an empty string.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class LeererPlatzVorschlagViewModel : PlatzVorschlagViewModel
    {
        public LeererPlatzVorschlagViewModel(IBaseViewModelParams parameters, IMengeFormatter mengeFormatter, EmptyWarenLagerPlatzVorschlag platz)
            : base(parameters, platz)
        {
            var mengeText = mengeFormatter.FormatMengeAufPlatz(platz.AnzahlGesammt, platz.AnzahlGesammtReserviert);
            Title = MengenUtils.IsZero(platz.AnzahlGesammt) ? platz.Name : $"{platz.Name} ({mengeText})";
            Details = string.Empty;
        }
    }
}
