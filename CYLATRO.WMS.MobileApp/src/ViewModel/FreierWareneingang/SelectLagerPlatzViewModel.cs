/*
 * Runs the storage-place step of a free goods receipt. The base class shows lists of empty and
 * occupied places; this subclass plugs in the shared IFreierWareneingang as the store for the
 * chosen place and the comment. It also sets up article input for the current supplier, turns a
 * not-found place lookup into an error message, and creates the booking-article view model of this
 * namespace.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelListViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        #region Fields

        /// <summary>
        /// Article lookup handed to ArtikelEingabe; it is given the current supplier key on each
        /// appearance.
        /// </summary>
        private readonly IFindLieferantenArtikelServiceRequest _findLieferantenArtikelServiceRequest;

        #endregion Fields

        #region Constructors

        public SelectLagerPlatzViewModel(IPageViewModelParams parameters,
                                         ILagerPlatzServiceRequest selectLagerPlatz,
                                         IFreierWareneingang wareneingang,
                                         IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest) : base(parameters, selectLagerPlatz, wareneingang)
        {
            // The same object also goes to the base constructor; this typed property is what the
            // overrides below read and write.
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            _findLieferantenArtikelServiceRequest = findLieferantenArtikelServiceRequest ?? throw new ArgumentNullException(nameof(findLieferantenArtikelServiceRequest));

            // Teilmengen input is required only when the supplier key is exactly 0; a null
            // supplier does not count as 0.
            ArtikelEingabe.RequiresTeilmengenInput = Wareneingang.Lieferant?.Key == 0;
            ArtikelEingabe.FindArtikelServiceRequest = _findLieferantenArtikelServiceRequest;

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Title");
            Instruction = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Comment");
            MengeTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Menge");
            SubmitButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_BelegtePlaetze");

            //enabled sorting for the WMS-Server
            LeerePlaetzeViewModel.ServiceListRequest.AttendSort = true;
        }

        #endregion Constructors

        #region Properties

        public IFreierWareneingang Wareneingang { get; set; }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // A missing supplier falls back to key 0 here instead of throwing.
            _findLieferantenArtikelServiceRequest.LieferantKey = Wareneingang.Lieferant?.Key ?? 0;
        }

        /// <inheritdoc />
        protected override void SetComment(string value)
        {
            // The comment is kept in the shared receipt object, so GetComment and the rest of the
            // flow read the same value.
            Wareneingang.Comment = value;
        }

        /// <inheritdoc />
        protected override string GetComment()
        {
            // Returns an empty string when there is no receipt or no comment, so the base class
            // never gets null.
            return Wareneingang?.Comment ?? string.Empty;
        }

        /// <inheritdoc />
        protected override void SetLagerPlatz(WarenLagerPlatz lagerPlatz)
        {
            // The chosen place is written into the shared receipt object.
            Wareneingang.LagerPlatz = lagerPlatz;
        }

        /// <inheritdoc />
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // Exact type comparison: only NotFoundException itself becomes a broadcast error
            // message; every other exception, subclasses included, goes to ExceptionHandler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var message = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <inheritdoc />
        protected override WarenBuchungArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(WarenBuchungArtikel<Artikel,
                                                                                                                             WarenBuchungArtikelInfoEinlagerung>
                                                                                                                                warenBuchungArtikel)
        {
            // Resolves to the FreierWareneingang subclass of the same name, so each booked article
            // is shown through that type.
            return CreateViewModel<WarenBuchungArtikelViewModel>(warenBuchungArtikel);
        }

        #endregion Methods
    }
}
