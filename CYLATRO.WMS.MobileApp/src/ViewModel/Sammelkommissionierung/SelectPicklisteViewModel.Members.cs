/*
 * Holds the state of the Sammelkommissionierung page for choosing or creating a Pickliste. It has
 * the domain object and requests for Picklisten-Vorlagen and for creating a Pickliste, each with
 * its own progress dialog id. It also has the latest pick, whether the create button is shown, and
 * create and delete commands. The alias makes PicklisteViewModel mean the Kommissionierung type in
 * this file.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Resx;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using PicklisteViewModel = CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung.PicklisteViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public partial class SelectPicklisteViewModel
    {
        /// <summary>
        /// Both dialog ids use the class name as prefix and the request as suffix, so the two
        /// dialogs never share an id. A new id should keep that distinct.
        /// </summary>
        private const string PicklistenVorlagenDialogId = "SelectPicklisteViewModel.GetPicklistenVorlagen";

        private const string CreatePicklisteProgressDialogId = "SelectPicklisteViewModel.CreatePickliste";

        private readonly IGetPicklistenVorlagenServiceRequest _getPicklistenVorlagenServiceRequest;

        private readonly ICreatePicklisteServiceRequest _createPicklisteServiceRequest;

        private string _latestPick;

        /// <summary>
        /// Backing field for the create button's visibility; this part declares no property for it.
        /// </summary>
        private bool _isCreateButtonVisible;

        public ISammelkommissionierung Sammelkommissionierung { get; }

        public string DeletePicklisteTitle { get; }

        public RelayCommand CreatePicklisteCommand { get; }

        public RelayCommand DeletePicklisteCommand { get; }
    }
}
