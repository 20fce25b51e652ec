/*
 * Builds the rows of a pick detail list from a PickDetails result and keeps the detail request
 * aimed at the current pick position. Setting PickDomain copies the picklist, article and place
 * keys into the request and resets it. CreateItems turns a result into one row per order first,
 * then one row per article detail whose value is not listed in Identifier. Leaving the list
 * cancels the request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PickDetailListViewModel
        : ServiceObjectRequestListViewModel<PickDetails, PickDetailItemViewModel>
    {
        private readonly IGetPickDetailsServiceRequest _getPickDetailsServiceRequest;
        private IPickDomain _pickDomain;

        public PickDetailListViewModel(
            IBaseViewModelParams parameters,
            IGetPickDetailsServiceRequest getPickDetailsServiceRequest)
            : base(parameters, getPickDetailsServiceRequest)
        {
            _getPickDetailsServiceRequest = getPickDetailsServiceRequest
                ?? throw new System.ArgumentNullException(nameof(getPickDetailsServiceRequest));
        }

        public IPickDomain PickDomain
        {
            get => _pickDomain;
            set
            {
                _pickDomain = value;
                // Runs on every assignment, even of the same domain. If there is no current
                // position, the request keeps its old keys.
                UpdateRequestWithPickDaten();
            }
        }

        public List<string> Identifier { get; set; }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cancels the request so that a pending fetch does not carry on after the list is
            // left.
            _getPickDetailsServiceRequest.Cancel();
        }

        protected override List<PickDetailItemViewModel> CreateItems(PickDetails objectResult)
        {
            var models = new List<PickDetailItemViewModel>();
            var picklisteDetails = objectResult;
            // A null result gives an empty row list.
            if (picklisteDetails == null)
            {
                return models;
            }

            if (picklisteDetails.Bestellungen != null)
            {
                foreach (var auftrag in picklisteDetails.Bestellungen)
                {
                    models.Add(CreateViewModelForBestellung(auftrag));
                }
            }

            if (picklisteDetails.ArtikelDetails != null)
            {
                foreach (var artikelDetail in picklisteDetails.ArtikelDetails)
                {
                    // If Identifier is null, `null == true` is false, so no article detail rows
                    // are added at all. An empty Identifier lets every detail through. With
                    // Identifier ["A"] and detail values "A" and "B", only "B" becomes a row.
                    var validIdentifier = Identifier?.All(s => s != artikelDetail.Value) == true;
                    if (validIdentifier)
                    {
                        models.Add(CreateViewModelForArtikelDetails(artikelDetail));
                    }
                }
            }

            return models;
        }

        private PickDetailItemViewModel CreateViewModelForArtikelDetails(ArtikelDetail artikelDetail)
        {
            var itemViewModel = CreateViewModel<PickDetailItemViewModel>();
            itemViewModel.Key = artikelDetail.CustomName;
            itemViewModel.Value = artikelDetail.Value;
            return itemViewModel;
        }

        private PickDetailItemViewModel CreateViewModelForBestellung(PickBestellung bestellung)
        {
            var itemViewModel = CreateViewModel<PickDetailItemViewModel>();
            itemViewModel.Key = LocalizationProvider.Localize("Kommissionierung_PickDetails_Bestellung");
            // Uses Firma when it is not blank; otherwise uses Vorname and Name joined by a space.
            // Trim removes the stray space: if Vorname and Name are both null, " " becomes "".
            var bestellFKndName = (!string.IsNullOrWhiteSpace(bestellung.Firma)
                ? bestellung.Firma
                : bestellung.Vorname + " " + bestellung.Name)
                .Trim();
            // With a name the row reads "BestellNr - name". With an empty name it is just
            // BestellNr.
            itemViewModel.Value = !string.IsNullOrEmpty(bestellFKndName)
                ? bestellung.BestellNr + " - " + bestellFKndName
                : bestellung.BestellNr;

            return itemViewModel;
        }

        private void UpdateRequestWithPickDaten()
        {
            // A null domain or a missing current position leaves the request unchanged.
            var currentPickPos = PickDomain?.CurrendPickPos;
            if (currentPickPos == null)
            {
                return;
            }

            _getPickDetailsServiceRequest.PicklistenId = PickDomain.PickDaten.PicklisteKey;
            _getPickDetailsServiceRequest.ArtikelId = currentPickPos.Artikel.Key;
            _getPickDetailsServiceRequest.PlatzId = currentPickPos.WarenLagerPlatzKey;
            // Reset is called only after all three keys are set.
            _getPickDetailsServiceRequest.Reset();
        }
    }
}
