/*
 * Page where the picker confirms boxes on the cart before picking. On appearing it cancels pending
 * work, attaches to list events, clears all marks and reloads the box info for the current cart's
 * key. On disappearing it detaches those handlers again. Tapping a box toggles its mark. Each
 * change of AreTwoBoxesMarked, whether it becomes true or false, sends the currently marked boxes
 * to the domain through BoxenSelected.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    /// <summary>
    /// Ansicht für das Bestätigen der Boxen vor dem Picken
    /// </summary>
    public class BoxenViewModel : PageViewModel
    {
        private readonly IApplicationController _applicationController;

        /// <summary>
        /// Liste der Boxen im Kommissionierwagen
        /// </summary>
        public BoxPlatzAllInfoListViewModel BoxPlatzAllInfoListViewModel { get; set; }

        /// <summary>
        /// Gibt den Platz zurück mit dem gearbeitet wird
        /// </summary>
        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// Ruft die Boxeninformationen zum angegebenen Lagerplatz ab.
        /// </summary>
        public IGetBoxenInfoForLagerPlatzServiceRequest GetBoxenInfoForLagerPlatzServiceRequest { get; }

        public BoxenViewModel(
            IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetBoxenInfoForLagerPlatzServiceRequest getBoxenInfoForLagerPlatzServiceRequest,
            IApplicationController applicationController)
            : base(parameters)
        {
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
            GetBoxenInfoForLagerPlatzServiceRequest = getBoxenInfoForLagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(getBoxenInfoForLagerPlatzServiceRequest));

            // The list is built on the same service request that OnAppearing later configures and
            // refreshes, so the list shows what that request loads.
            BoxPlatzAllInfoListViewModel = CreateSubViewModel<BoxPlatzAllInfoListViewModel>(getBoxenInfoForLagerPlatzServiceRequest);

            Title = LocalizationProvider.Localize("Kommissionierung_Boxen_Title");
            Instruction = LocalizationProvider.Localize("Kommissionierung_Boxen_Instruction");
        }

        public string Instruction { get; set; }


        /// <summary>
        /// Setzt den View Model zurück.
        /// </summary>
        public override void Reset()
        {
            // Marks are cleared before the reload so no earlier selection survives the reset.
            base.Reset();
            BoxPlatzAllInfoListViewModel.UnmarkAllBoxes();
            BoxPlatzAllInfoListViewModel.Refresh();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Stops any list work still running from an earlier visit before the handlers are
            // attached and a new load starts.
            BoxPlatzAllInfoListViewModel.Cancel();
            BoxPlatzAllInfoListViewModel.PropertyChanged += BoxListPropertyChanged;
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged += OnSelectedBoxChanged;

            // The handler is already attached at this point. If clearing the marks changes
            // AreTwoBoxesMarked, BoxenSelected is called with the boxes still marked.
            BoxPlatzAllInfoListViewModel.UnmarkAllBoxes();

            GetBoxenInfoForLagerPlatzServiceRequest.Cancel();
            GetBoxenInfoForLagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            // Requires the domain to hold a cart at this point, since its Key is read without a
            // null check.
            GetBoxenInfoForLagerPlatzServiceRequest.PlatzId = RollendeKommissionierung.Kommissionierwagen.Key;
            GetBoxenInfoForLagerPlatzServiceRequest.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Removes exactly the handlers added in OnAppearing. Without this, every further
            // appearance would add one more subscription, and each event would run the handler
            // several times.
            BoxPlatzAllInfoListViewModel.PropertyChanged -= BoxListPropertyChanged;
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged -= OnSelectedBoxChanged;
            GetBoxenInfoForLagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        private void BoxListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(BoxPlatzAllInfoListViewModel.AreTwoBoxesMarked)))
            {
                // For example, marking a second box sends both boxes. Unmarking one of them then
                // sends the single box that is left.
                RollendeKommissionierung.BoxenSelected(BoxPlatzAllInfoListViewModel.GetMarkedBoxes());
            }
        }

        private void OnSelectedBoxChanged(BoxPlatzAllInfoViewModel viewModel)
        {
            // A null selection arrives when the selection is cleared, and it must not toggle
            // anything.
            if (viewModel == null)
            {
                return;
            }

            viewModel.IsMarked = !viewModel.IsMarked;
        }
    }
}
