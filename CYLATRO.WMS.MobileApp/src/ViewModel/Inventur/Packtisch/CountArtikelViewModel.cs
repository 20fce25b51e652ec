/*
 * Packing-table variant of inventory counting. It sets the page texts and wires the done command,
 * and it looks up article rows by model equality. A finished article entry is booked into the
 * inventory domain only if the domain's article list already holds an article with the same key.
 * Otherwise an error text is broadcast. In both cases focus returns to the desired input field.
 */
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur.Packtisch
{
    public class CountArtikelViewModel : BaseCountArtikelViewModel
    {
        public CountArtikelViewModel(IPageViewModelParams parameters,
            IFindArtikelByArtikelSpeicherServiceRequest<Artikel> artikelByArtikelSpeicherServiceRequest,
            IFindArtikelForInventurServiceRequest artikelForInventurServiceRequest,
            IInventurDomain inventurDomain)
            : base(parameters, inventurDomain, artikelByArtikelSpeicherServiceRequest, artikelForInventurServiceRequest)
        {
            Title = LocalizationProvider.Localize("Inventur_CountArtikel_Title");
            DoneButtonTitle = LocalizationProvider.Localize("Inventur_CountArtikel_Packtisch_Done_Button_Title");
            Instruction = LocalizationProvider.Localize("Inventur_CountArtikel_Packtisch_Instruction");

            DoneCommand = CreateCommand(Done);
        }

        protected override WarenBuchungArtikelViewModel GetArtikelViewModel(ArtikelInventur warenBuchungArtikel)
        {
            // Returns null for a null article or when ArtikelList is null. Otherwise it returns
            // the first row whose DefinedModel equals the given article, or null if none does.
            return warenBuchungArtikel == null
                ? null
                : ArtikelList?.FirstOrDefault(vm => vm.DefinedModel.Equals(warenBuchungArtikel));
        }
        
        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // Only articles already known to this inventory can be counted here; keys are
            // compared, not whole objects.
            if (InventurDomain.ArtikelList.Any(a => a.Key == buchungArtikel.Artikel.Key))
            {
                InventurDomain.AddArtikel(buchungArtikel);
                // The entry is reset only after a successful booking. On the error path the
                // entered values stay for correction.
                ArtikelEingabe.Reset();
                
                SoundPlayService.PlaySound(Core.SoundPlaySound.Ready);
            }
            else
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Inventur_CountArtikel_Packtisch_Artikel_NotFound"));
            }
            
            // Runs on both paths, so the scanner input is ready for the next entry either way.
            SetFocusToDesiredIdentifier();
        }

    }
}
