/*
 * Article selection for a Plusbuchung. The base's article input is limited to manual or locked
 * quantity entry and searches through the article-storage request. On finish, the lowercased
 * article number and the chosen article are stored in the shared Plusbuchung object. The
 * bin-selection screen later compares its scans against that stored number to count up the
 * quantity.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung
{
    public class SelectArtikelViewModel : SelectArtikelViewModel<Artikel, WarenBuchungArtikelInfoWithSeriennummer>
    {
        private readonly IPlusbuchung _plusbuchung;

        public SelectArtikelViewModel(IPageViewModelParams parameters, IPlusbuchung plusbuchung, IFindArtikelByArtikelSpeicherServiceRequest<Artikel> findArtikelByArtikelSpeicherServiceRequest) : base(parameters)
        {
            _plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));
            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);
            ArtikelEingabe.FindArtikelServiceRequest = findArtikelByArtikelSpeicherServiceRequest;

            Title = LocalizationProvider.Localize("Plusbuchung_SelectArtikel_Title");
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            // Lowercased so it matches the bin screen, which lowercases its own input before
            // comparing: "AB12" and "ab12" both become "ab12". ArtikelNummer must not be null
            // here.
            _plusbuchung.LastScannedArtikelNummer = ArtikelEingabe.ArtikelNummer.ToLower();
            _plusbuchung.BuchungArtikel = buchungArtikel;
        }
    }
}
