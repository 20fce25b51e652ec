using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// Das Viewmodel für die Anfrage, welche die Inventur erzeugt
    /// </summary>
    public partial class CreateInventurViewModel : PageViewModel, IPopupViewModel
    {
        /// <summary>
        /// Gibt den eigentlichen ServiceRequest des Servers an.
        /// </summary>
        private readonly ICreateInventurServiceRequest _createInventurServiceRequest;
        private readonly int _defaultAnzahlPlatz;

        /// <summary>
        /// Ruft den Titel der Eingabe der zu Vorladenden Lagerplaetze ab.
        /// </summary>
        public string SelectAnzahlPlatzTitel { get; }

        /// <summary>
        /// Ruft den Titel des Bestaetigungsbuttons fuer den Dialog auf.
        /// </summary>
        public string ConfirmationButtonTitle { get; }

        /// <summary>
        /// Ruft den Titel des Abbrechenbuttons fuer den Dialog ab.
        /// </summary>
        public string CancelButtonTitle { get; }

        #region Commands
        public  RelayCommand ConfirmationCommand { get; }
        public  RelayCommand CancelCommand { get; }
        #endregion Commands

        /// <summary>
        /// Ruft das ViewModel für die Menge ab, wird als Eingabe für die Anzahl von Lagerplaetzen benutzt.
        /// </summary>
        public MengeKeyboardViewModel MengenEingabeViewModel { get; }

        /// <summary>
        /// Übernimmt die AnzahlPlatz in den CreateInventurServiceRequest, startet diesen und schließt das Popup.
        /// </summary>
        private void SetAnzahlPlatz()
        {
            // Without an entry the default location count is sent; the cast drops any fraction,
            // though confirmation is disabled for fractional input.
            _createInventurServiceRequest.AnzahlPlatz = MengenEingabeViewModel.Result.HasValue ? (int)MengenEingabeViewModel.Result.Value : _defaultAnzahlPlatz;
            _createInventurServiceRequest.Refresh();
            PopupNavigationService.ClosePopup();
        }

        /// <summary>
        /// Handles the PropertyChanged event of the MengenEingabeViewModel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void MengenEingabeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(MengenEingabeViewModel.Result)))
            {
                ConfirmationCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Berechnet, ob der Button aktuell aktiviert oder deaktiviert sein soll.
        /// </summary>
        /// <returns>True or false</returns>
        private bool IsSubmitAnzahlPlatzCommandButtonEnabled()
        {
            // An empty input is allowed because the default count is used instead.
            if (!MengenEingabeViewModel.Result.HasValue)
            {
                return true;
            }

            // Only positive whole numbers enable confirmation; e.g. 5 passes, 0 and 2.5 do not.
            return MengenEingabeViewModel.Result.Value > 0
                   && !MengenUtils.IsMengeDecimal(MengenEingabeViewModel.Result.Value);
        }
    }
}
