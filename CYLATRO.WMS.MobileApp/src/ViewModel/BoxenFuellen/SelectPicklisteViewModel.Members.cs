/*
 * Holds the BoxenFuellen domain object and the IStartBoxenFuellenServiceRequest, both get-only and
 * set once, plus the id of this view model's progress dialog.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public partial class SelectPicklisteViewModel
    {
        /// <summary>
        /// nameof keeps the id equal to the class name, so renaming the class changes the id as
        /// well.
        /// </summary>
        private const string ProgressDialogId = nameof(SelectPicklisteViewModel);

        public IBoxenFuellen BoxenFuellen { get; }

        public IStartBoxenFuellenServiceRequest StartPicklisteServiceRequest { get; }
    }
}
