/*
 * Wraps one replenishment list entry as a display row. Text is the storage place name, and
 * DetailText joins the formatted quantity and the article number: a quantity formatted as "3" and
 * number "A-100" give "3 x A-100". Every display string is computed once in the constructor, so
 * later changes to the model are not reflected.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class NachschublisteInOverviewViewModel : BaseViewModel
    {
        public NachschublisteInOverviewViewModel(IBaseViewModelParams parameters, ArtikelAufNachschubliste artikelAufNachschubliste, IMengeFormatter mengeFormatter) : base(parameters)
        {
            // A null entry is rejected at once, before any of its fields is read for the display
            // strings.
            ArtikelAufNachschublisteInUebersicht = artikelAufNachschubliste ?? throw new ArgumentNullException("artikelAufNachschubliste");
            // The same entry is also exposed through the base Model property.
            Model = artikelAufNachschubliste;
            
            var artikelAufNachschublisteInUebersicht = ArtikelAufNachschublisteInUebersicht;
            Text = artikelAufNachschublisteInUebersicht.WarenlagerPlatzName;
            string mengeFormatted = mengeFormatter.FormatMenge(artikelAufNachschublisteInUebersicht.Menge);
            DetailText =  $"{mengeFormatted} x {artikelAufNachschublisteInUebersicht.Nummer}";
            
            // Fixed at false; no member shown here changes it.
            HasBeenPicked = false;
        }

        public ArtikelAufNachschubliste ArtikelAufNachschublisteInUebersicht { get; }

        public string Text { get; }
        public string DetailText { get; }

        public bool HasBeenPicked { get; }
    }
    
    
}
