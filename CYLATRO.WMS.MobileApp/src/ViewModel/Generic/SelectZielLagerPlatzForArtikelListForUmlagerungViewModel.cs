using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Base class for a <see cref="ViewModel"/> for selecting an <see cref="WarenLagerPlatz"/> with an article list for an article transfer with one target location.
    /// </summary>
    public abstract class SelectZielLagerPlatzForArtikelListForUmlagerungViewModel<TArtikelInfo> : SelectLagerPlatzForArtikelListViewModel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="parameters">A <see cref="IPageViewModelParams"/> instance.</param>
        /// <param name="selectLagerPlatz">The service request to get a <see cref="WarenLagerPlatz"/>.</param>
        /// <param name="umlagerungDomain">A <see cref="IUmlagerung{TArtikelInfo}"/></param>
        /// <param name="getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest"><see cref="IServiceRequest"/> to find an article.</param>
        /// <exception cref="ArgumentNullException">Thrown in case any parameter is null.</exception>
        protected SelectZielLagerPlatzForArtikelListForUmlagerungViewModel(IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            IUmlagerung<TArtikelInfo> umlagerungDomain,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest) : base(parameters, selectLagerPlatz, umlagerungDomain)
        {
            // Domain is not null-checked here. Only the keyword request is.
            Domain = umlagerungDomain;
            ArtikelAufWarenLagerPlatzByKeywordServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            // Transfers require the Mhd/charge of an entered article to exist on the source place.
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;
        }

        /// <summary>
        /// Gets the domain.
        /// </summary>
        public IUmlagerung<TArtikelInfo> Domain { get; }

        /// <summary>
        /// Gets the service request for the article search.
        /// </summary>
        protected IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ArtikelAufWarenLagerPlatzByKeywordServiceRequest { get; }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // The article search is limited to the source place. 0 is used when no source place is
            // set yet.
            ArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = Domain.QuellLagerPlatz?.Key ?? 0;
            // The article input is switched to the search limited to the source place each time
            // the page appears.
            ArtikelEingabe.FindArtikelServiceRequest = ArtikelAufWarenLagerPlatzByKeywordServiceRequest;
        }

        /// <inheritdoc />
        protected override void SetComment(string value)
        {
            Domain.Comment = value;
        }

        /// <inheritdoc />
        protected override string GetComment()
        {
            // The empty string keeps bound inputs from receiving null.
            return Domain?.Comment ?? string.Empty;
        }

        /// <inheritdoc />
        protected override void SetLagerPlatz(WarenLagerPlatz lagerPlatz)
        {
            // The selected place becomes the single target of the transfer.
            Domain.ZielLagerPlatz = lagerPlatz;
        }
    }
}
