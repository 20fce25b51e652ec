/*
 * Declares the production replenishment workflow: a pick list search result, the selected target
 * area and box, the positions and the current booking, with steps to relocate a whole box and to
 * confirm or cancel a storage location.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.NachschubProduktion
{
    public interface INachschubProduktion : IDomainModel, INotifyPropertyChanged
    {
        NachschubSearchResult Pickliste { get; set; }
        BereichForNachschubProduktion SelectedBereich { get; set; }
        BoxForNachschubProduktion SelectedBox { get; set; }
        List<NachschubProduktionArtikel> Positionen { get; set; }
        WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo> BuchungArtikel { get; set; }

        void KompletteBoxUmlagern();
        void LagerplatzBestaetigt(string lagerplatz);
        void BestaetigtCancelled();
        /// <summary>
        /// Two overloads check whether a position or a box belongs to the selected area.
        /// </summary>
        bool ContainsToSelectedBereich(NachschubProduktionArtikel position);
        bool ContainsToSelectedBereich(BoxForNachschubProduktion box);
        bool IsSelectedBereich(NachschubZielbereich zielbereich);
    }
}
