/*
 * Titles an occupied storage-place suggestion as its name followed by the formatted current and
 * reserved counts in parentheses, as "<Name> (<mengeText>)". Details is not set here and keeps its
 * default.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class BelegterPlatzVorschlagViewModel : PlatzVorschlagViewModel
    {
        public BelegterPlatzVorschlagViewModel(IBaseViewModelParams parameters, IMengeFormatter mengeFormatter, AssignedWarenLagerPlatzVorschlag platz)
            : base(parameters, platz)
        {
            var mengeText = mengeFormatter.FormatMengeAufPlatz(platz.AnzahlAktuell, platz.AnzahlReserviert);
            Title = $"{platz.Name} ({mengeText})";
        }
    }
}
