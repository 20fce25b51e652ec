/*
 * Holds the state for choosing a Kommissionierwagen in RollendeKommissionierung: the domain object
 * and a list of all wagons shown through PickwagenItemViewModel. It also holds a separate
 * Kommissionierwagen request with its own progress dialog id, and a command with its title for
 * deleting a Pickliste.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Resx;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public partial class SelectPickwagenViewModel
    {
        /// <summary>
        /// A fixed string made of the class name and the request name, so this dialog can be told
        /// apart from other progress dialogs. Any new id should stay distinct from it.
        /// </summary>
        private const string GetKommissionierwagenProgressDialogId = "SelectPickwagenViewModel.GetKommissionierwagen";

        /// <summary>
        /// This readonly request is separate from the IGetAllKommissionierwagenServiceRequest that
        /// fills PickwagenListViewModel.
        /// </summary>
        private readonly IGetKommissionierwagenServiceRequest _getKommissionierwagenServiceRequest;

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public ServiceListRequestListViewModel<Kommissionierwagen, PickwagenItemViewModel, IGetAllKommissionierwagenServiceRequest> PickwagenListViewModel { get; }

        public string DeletePicklisteTitle { get; }

        public RelayCommand DeletePicklisteCommand { get; }
    }
}
