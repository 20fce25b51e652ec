/*
 * A row for a pick list template that shows how many orders it has reserved, loaded through a
 * count request. The constructor points the request at the template key and calls RefreshAnzahl.
 * Successful results are written into the model's AnzahlReservierterAuftraege, which GetMenge then
 * returns.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Nachschub;
using CYLATRO.MobileApp.Shared.Core;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklistenVorlageViewModel
        : RefreshViewModel<PicklistenVorlage, IGetPicklistenVorlagenAnzahlServiceRequest>
    {
        public PicklistenVorlageViewModel(
            IBaseViewModelParams parameters,
            PicklistenVorlage picklistenVorlage,
            IServiceProvider serviceProvider)
            : base(parameters, serviceProvider, picklistenVorlage)
        {
            AnzahlServiceRequest.PicklistenVorlageId = DefinedModel.Key;
            // Only a positive QuickSlot is shown. Zero or a negative value gives an empty string.
            QuickSlot = DefinedModel.QuickSlot > 0 
                ? DefinedModel.QuickSlot.ToString() 
                : string.Empty;

            RefreshAnzahl();
        }

        public string QuickSlot { get; }

        protected override string GetDetails() => DefinedModel.Kommentar;

        protected override string GetTitle() => DefinedModel.Name;

        protected override decimal GetMenge() => DefinedModel.AnzahlReservierterAuftraege;

        protected override void SetMengeFromServiceReqest(PicklistenVorlage result)
        {
            // A null result keeps the previously known count.
            if (result != null)
            {
                DefinedModel.AnzahlReservierterAuftraege = result.AnzahlReservierterAuftraege;
            }
        }

        protected override void AnzahlServiceRequest_OnSucceeded()
        {
            // A success is ignored when the request's PicklistenVorlageId no longer equals this
            // template's key. This keeps a count loaded for another template from being applied
            // here.
            if (DefinedModel.Key != AnzahlServiceRequest.PicklistenVorlageId)
            {
                return;
            }

            base.AnzahlServiceRequest_OnSucceeded();
        }
    }
}
