/*
 * Collective-picking version of the pick list creation page. It reuses the Kommissionierung
 * CreatePicklisteViewModel with the collective-picking domain object, replaces the title and
 * instruction, and clears the order number on the template request.
 */
#region Usings

using System;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using KommissionierungViewModel = CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung.CreatePicklisteViewModel;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public class CreatePicklisteViewModel : KommissionierungViewModel
    {
        #region Constructors

        public CreatePicklisteViewModel(IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest)
            : base(parameters, sammelkommissionierung, getPicklistenVorlagenServiceRequest, createPicklisteServiceRequest)
        {
            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));

            Title = LocalizationProvider.Localize("SammelKommissionierung_CreatePickliste_Title");
            Instruction = LocalizationProvider.Localize("SammelKommissionierung_CreatePickliste_Instruction");

            // This runs after the base constructor, so it overrides any BestellNummer set there
            // and leaves the template request without an order number.
            getPicklistenVorlagenServiceRequest.BestellNummer = null;
        }
        #endregion

        #region Properties

        public ISammelkommissionierung Sammelkommissionierung { get; }
        #endregion
    }
}
