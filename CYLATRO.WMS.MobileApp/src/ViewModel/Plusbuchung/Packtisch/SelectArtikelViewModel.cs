/*
 * Lets the user pick an article at the packing table for a stock addition. The generic base runs
 * the keyword search and the article input. When input finishes, this class checks the
 * mandatory-comment option and then copies the comment and the chosen article into the shared
 * Plusbuchung domain object. Other screens reading that object see nothing new until the check
 * passes.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic.Packtisch;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung.Packtisch
{
    public class SelectArtikelViewModel : SelectArtikelViewModel<Artikel, WarenBuchungArtikelInfoWithSeriennummer, ArtikelListViewModel>
    {
        private readonly IPlusbuchung _plusbuchung;

        public SelectArtikelViewModel(IPageViewModelParams parameters, IPlusbuchung plusbuchung, IFindArtikelByKeywordServiceListRequest findArtikelServiceRequest) : base(parameters, findArtikelServiceRequest)
        {
            _plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));
            Title = LocalizationProvider.Localize("Plusbuchung_SelectArtikel_Title");
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            // Only an explicit true counts as an obligation, so a missing user state or options
            // object means no comment is required. Here a comment made only of spaces also counts
            // as missing.
            if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtPlusbuchung == true && string.IsNullOrWhiteSpace(ArtikelEingabe.Comment))
            {
                var message = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Warning, message);
                ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }

            // The comment and the article are written together, and only on the path that passed
            // the check above.
            _plusbuchung.Comment = ArtikelEingabe.Comment;
            _plusbuchung.BuchungArtikel = buchungArtikel;
        }
    }
}
