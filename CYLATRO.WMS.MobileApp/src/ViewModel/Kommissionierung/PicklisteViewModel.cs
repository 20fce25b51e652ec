/*
 * Display values for one pick list in a selection list, all computed once in the constructor from
 * the Pickliste. It produces the number, a name, a localized detail text with the order count and
 * the formatted picked and total quantity, an active-user text, the last-change time and a pick
 * percentage. Later changes to the model are not reflected.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklisteViewModel : BaseViewModel
    {
        public PicklisteViewModel(
            IBaseViewModelParams parameters,
            IPicklistenTypFormatter emumFormatter,
            IMengeFormatter mengeFormatter,
            Pickliste pickliste)
            : base(parameters)
        {
            Pickliste = pickliste
                ?? throw new System.ArgumentNullException(nameof(pickliste));
            Model = pickliste;

            Id = Pickliste.PicklisteNr;
            // Lists made from a template show their own Name. Every other type shows its formatted
            // PicklistenTyp.
            Name = Pickliste.PicklistenTyp == PicklistenTyp.PicklisteAusVorlage
                ? Pickliste.Name
                : emumFormatter.FormatEnum(Pickliste.PicklistenTyp);

            // Details
            var menge = mengeFormatter.FormatMenge(
                Pickliste.ArtikelMengeGepickt,
                Pickliste.ArtikelMenge);
            DetailText = LocalizationProvider.Localize(
                "Sammelkommissionierung_SelectPickliste_Pickliste_DetailText",
                Pickliste.AnzahlAuftrage,
                menge);

            // User
            ActiveUserText = Pickliste.ActiveUser != null
                ? LocalizationProvider.Localize(
                    "Sammelkommissionierung_SelectPickliste_Pickliste_CurrendUser",
                    Pickliste.ActiveUser.Name)
                : string.Empty;

            DateTime = DateTimeFormatter.ToShortDateTime(Pickliste.LastChange);

            // The guard avoids dividing by zero. When ArtikelMenge is zero or negative,
            // PickPercent stays 0.
            if (Pickliste.ArtikelMenge > decimal.Zero)
            {
                // Convert.ToInt32 rounds to the nearest value, with ties going to even: 5 picked
                // of 8 gives 62.5, which becomes 62, and 1 of 3 gives 33. The value goes above 100
                // when more was picked than ordered.
                PickPercent = System.Convert.ToInt32(Pickliste.ArtikelMengeGepickt / Pickliste.ArtikelMenge * 100);
            }
        }

        public Pickliste Pickliste { get; }

        public string Id { get; }

        public string Name { get; }

        public string DetailText { get; }

        public string DateTime { get; }

        public int PickPercent { get; }

        public string ActiveUserText { get; }

        /// <summary>
        /// True exactly when ActiveUserText is non-empty.
        /// </summary>
        public bool IsInBearbeitung => Pickliste.ActiveUser != null;
    }
}
