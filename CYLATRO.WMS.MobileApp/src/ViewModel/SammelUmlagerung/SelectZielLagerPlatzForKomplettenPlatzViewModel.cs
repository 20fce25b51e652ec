/*
 * Lets the user pick the target storage place for moving a complete place during a collective
 * relocation, storing the choice in the shared ISammelUmlagerung object. A place name typed by the
 * user becomes a new WarenLagerPlatz carrying only that name. A successful lookup stores the
 * returned place itself. The comment is read from and written to the same domain object. A
 * not-found lookup is reported as an error broadcast rather than going to the general exception
 * handler.
 */
#region Usings

using System;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectZielLagerPlatzForKomplettenPlatzViewModel : SelectLagerPlatzWithEmptyListViewModel
    {
        #region Constructors

        public SelectZielLagerPlatzForKomplettenPlatzViewModel(IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            ISammelUmlagerung sammelUmlagerung)
            : base(parameters, selectLagerPlatz, null, null)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Title");
            // The name is read once here; if UmlagerungsPlatz is null, the instruction is
            // formatted with a null name.
            Instruction = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction", SammelUmlagerung.UmlagerungsPlatz?.Name);
            LagerPlatzTitle = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Comment");
            SubmitButtonText = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LeerePlaetze");
        }
        #endregion

        #region Properties

        public ISammelUmlagerung SammelUmlagerung { get; set; }
        #endregion

        protected override void SetComment(string value)
        {
            SammelUmlagerung.Comment = value;
        }

        protected override int GetCurrentArtikelId()
        {
            // Always reports article id 0 to the base class.
            return 0;
        }

        protected override string GetComment()
        {
            // Returns an empty string when either the domain object or its comment is null.
            return SammelUmlagerung?.Comment ?? string.Empty;
        }

        protected override void SubmitArtikelOrLagerPlatz()
        {
            // Only Name is set; every other field of the new place keeps its default value.
            SammelUmlagerung.ZielLagerPlatz = new WarenLagerPlatz
            {
                Name = ArtikelOrLagerPlatz
            };
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            // Overwrites any place set earlier from typed input with the lookup result.
            SammelUmlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The exact type is compared, so only NotFoundException itself triggers the not-found
            // broadcast; any other exception goes to the general handler.
            if (e.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
            {
                var errorText =
                    LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Error, errorText);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
