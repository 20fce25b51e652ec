/*
 * Defines string constants that act as keys, each built at compile time from its own identifier
 * with nameof. Top-level keys are bare names, while keys inside a nested group are prefixed with
 * the group name and a dot. That prefix lets many groups reuse a member name such as SelectArtikel
 * and still produce distinct strings. Because every value is a const, code that references it gets
 * the text copied in when it is compiled. Renaming a member, or a group class, therefore changes
 * the key itself, not just the symbol.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// All members are const strings, so they can be used in switch cases and attribute arguments.
    /// Any code or stored text that compares against an old spelling stops matching once a name
    /// changes.
    /// </summary>
    public static class PageKeys
    {
        /// <summary>
        /// Top-level keys carry no dot, so Dashboard is the text "Dashboard". It does not collide
        /// with Settings.DashboardLayout, whose value is "Settings.Dashboard".
        /// </summary>
        public const string Dashboard = nameof(Dashboard);
        public const string SelectDashboardWidgetPosition = nameof(SelectDashboardWidgetPosition);
        public const string DisplayDruckVorlagenPage = nameof(DisplayDruckVorlagenPage);
        public const string DisplayWorkflowsPage = nameof(DisplayWorkflowsPage);
        public const string ScanPage = nameof(ScanPage);
        public const string TeilmengenEingabe = nameof(TeilmengenEingabe);
        public const string EnterSeriennummern = nameof(EnterSeriennummern);
        public const string CountDownMessage = nameof(CountDownMessage);
        public const string CheckLagerPlatz = nameof(CheckLagerPlatz);
        public const string SelectLagerPlatzSameMhdCharge = nameof(SelectLagerPlatzSameMhdCharge);

        /// <summary>
        /// Inside the nested class, nameof(Artikelzustand) yields just "Artikelzustand", not a
        /// qualified path. So SelectLagerPlatz becomes "Artikelzustand" + "." + "SelectLagerPlatz"
        /// = "Artikelzustand.SelectLagerPlatz". That stays distinct from
        /// "FreierWareneingang.SelectLagerPlatz" and the other groups that reuse the member name.
        /// </summary>
        public static class Artikelzustand
        {
            public const string SelectLagerPlatz = nameof(Artikelzustand) + "." + nameof(SelectLagerPlatz);
            public const string SelectArtikel = nameof(Artikelzustand) + "." + nameof(SelectArtikel);
            public const string SelectZustand = nameof(Artikelzustand) + "." + nameof(SelectZustand);
        }

        /// <summary>
        /// AutoStore.State evaluates to "AutoStore.State"; the generic member name is only unique
        /// because of the group prefix.
        /// </summary>
        public static class AutoStore
        {
            public const string State = nameof(AutoStore) + "." + nameof(State);
            public const string ContentCapacityChoice = nameof(AutoStore) + "." + nameof(ContentCapacityChoice);
        }

        /// <summary>
        /// BoxenFuellen.SelectPickliste ("BoxenFuellen.SelectPickliste") and
        /// NachschubProduktion.SelectPickliste ("NachschubProduktion.SelectPickliste") differ only
        /// through the prefix.
        /// </summary>
        public static class BoxenFuellen
        {
            public const string SelectPickliste = nameof(BoxenFuellen) + "." + nameof(SelectPickliste);
            public const string FillBoxes = nameof(BoxenFuellen) + "." + nameof(FillBoxes);
            public const string BoxenBestaetigung = nameof(BoxenFuellen) + "." + nameof(BoxenBestaetigung);
        }

        /// <summary>
        /// Einlagerung, SammelUmlagerung and Umlagerung all declare
        /// SelectZielLagerPlatzForArtikelList. The three values are "Einlagerung.…",
        /// "SammelUmlagerung.…" and "Umlagerung.…", so moving a member between groups changes its
        /// key.
        /// </summary>
        public static class Einlagerung
        {
            public const string SelectWarenEingangsPlatz = nameof(Einlagerung) + "." + nameof(SelectWarenEingangsPlatz);
            public const string SelectArtikel = nameof(Einlagerung) + "." + nameof(SelectArtikel);
            public const string SelectZielLagerPlatzForArtikelList = nameof(Einlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
            public const string SelectZielLagerPlatzForKomplettenPlatz = nameof(Einlagerung) + "." + nameof(SelectZielLagerPlatzForKomplettenPlatz);
        }

        /// <summary>
        /// FreierWareneingang keys start with "FreierWareneingang.", which stays separate from the
        /// Wareneingang group's "Wareneingang." prefix even where member names match.
        /// </summary>
        public static class FreierWareneingang
        {
            public const string SelectLieferant = nameof(FreierWareneingang) + "." + nameof(SelectLieferant);
            public const string SelectArtikel = nameof(FreierWareneingang) + "." + nameof(SelectArtikel);
            public const string SelectLagerPlatz = nameof(FreierWareneingang) + "." + nameof(SelectLagerPlatz);
        }

        /// <summary>
        /// Info.Image ("Info.Image") and Info.ArtikelImage ("Info.ArtikelImage") are separate keys,
        /// as are SelectSwapedBox and SwapedBoxSelected, since each value is its exact member name.
        /// </summary>
        public static class Info
        {
            public const string Search = nameof(Info) + "." + nameof(Search);
            public const string Artikel = nameof(Info) + "." + nameof(Artikel);
            public const string LagerPlatz = nameof(Info) + "." + nameof(LagerPlatz);
            public const string BoxPlatz = nameof(Info) + "." + nameof(BoxPlatz);
            public const string Image = nameof(Info) + "." + nameof(Image);
            public const string ArtikelImage = nameof(Info) + "." + nameof(ArtikelImage);
            public const string ChangeArtikelDetail = nameof(Info) + "." + nameof(ChangeArtikelDetail);
            public const string ChangeImage = nameof(Info) + "." + nameof(ChangeImage);
            public const string SelectSwapedBox = nameof(Info) + "." + nameof(SelectSwapedBox);
            public const string SwapedBoxSelected = nameof(Info) + "." + nameof(SwapedBoxSelected);
            public const string TeilmengenZuschnitt = nameof(Info) + "." + nameof(TeilmengenZuschnitt);
        }

        /// <summary>
        /// Every Inventur key has the form "Inventur.&lt;member&gt;", for example CountArtikel
        /// gives "Inventur.CountArtikel".
        /// </summary>
        public static class Inventur
        {
            public const string SelectInventur = nameof(Inventur) + "." + nameof(SelectInventur);
            public const string SelectLagerPlatz = nameof(Inventur) + "." + nameof(SelectLagerPlatz);
            public const string CountArtikel = nameof(Inventur) + "." + nameof(CountArtikel);
            public const string SelectAnzahlPlatz = nameof(Inventur) + "." + nameof(SelectAnzahlPlatz);
            public const string InventurBuchen = nameof(Inventur) + "." + nameof(InventurBuchen);
            public const string ArtikelBuchen = nameof(Inventur) + "." + nameof(ArtikelBuchen);
        }

        public static class Kommissionierung
        {
            /// <summary>
            /// Kommissionierung.LagerPlatzBestaetigung gives
            /// "Kommissionierung.LagerPlatzBestaetigung".
            /// NachschubProduktion.LagerplatzBestaetigung differs both in prefix and in the casing
            /// of "platz", so an ordinal comparison never treats them as equal.
            /// </summary>
            public const string MengenBestaetigung = nameof(Kommissionierung) + "." + nameof(MengenBestaetigung);
            public const string LagerPlatzBestaetigung = nameof(Kommissionierung) + "." + nameof(LagerPlatzBestaetigung);
            public const string AndererLagerplatz = nameof(Kommissionierung) + "." + nameof(AndererLagerplatz);
            public const string CreateSubstes = nameof(Kommissionierung) + "." + nameof(CreateSubstes);
            public const string TeilmengenAuftragZuschnitt = nameof(Kommissionierung) + "." + nameof(TeilmengenAuftragZuschnitt);
            public const string ParallelPick = nameof(Kommissionierung) + "." + nameof(ParallelPick);
        }

        /// <summary>
        /// Minusbuchung and Plusbuchung declare the same four member names. Only the prefix
        /// separates "Minusbuchung.SelectArtikelPacktisch" from
        /// "Plusbuchung.SelectArtikelPacktisch".
        /// </summary>
        public static class Minusbuchung
        {
            public const string SelectLagerPlatz = nameof(Minusbuchung) + "." + nameof(SelectLagerPlatz);
            public const string SelectLagerPlatzForArtikel = nameof(Minusbuchung) + "." + nameof(SelectLagerPlatzForArtikel);
            public const string SelectArtikel = nameof(Minusbuchung) + "." + nameof(SelectArtikel);
            public const string SelectArtikelPacktisch = nameof(Minusbuchung) + "." + nameof(SelectArtikelPacktisch);
        }

        /// <summary>
        /// Nachschub and NachschubProduktion are different prefixes. So "Nachschub.SelectArtikel"
        /// shares no key with the NachschubProduktion group, even though one prefix begins with the
        /// other.
        /// </summary>
        public static class Nachschub
        {
            public const string SelectNachschubtype = nameof(Nachschub) + "." + nameof(SelectNachschubtype);
            public const string SelectArtikel = nameof(Nachschub) + "." + nameof(SelectArtikel);
        }

        public static class NachschubProduktion
        {
            public const string SelectPickliste = nameof(NachschubProduktion) + "." + nameof(SelectPickliste);
            public const string SelectBereich = nameof(NachschubProduktion) + "." + nameof(SelectBereich);
            public const string SelectBox = nameof(NachschubProduktion) + "." + nameof(SelectBox);
            public const string DistributeArtikel = nameof(NachschubProduktion) + "." + nameof(DistributeArtikel);
            public const string LagerplatzBestaetigung = nameof(NachschubProduktion) + "." + nameof(LagerplatzBestaetigung);
        }

        /// <summary>
        /// Member names here mirror Minusbuchung one for one; the values differ only in the leading
        /// "Plusbuchung.".
        /// </summary>
        public static class Plusbuchung
        {
            public const string SelectArtikel = nameof(Plusbuchung) + "." + nameof(SelectArtikel);
            public const string SelectArtikelPacktisch = nameof(Plusbuchung) + "." + nameof(SelectArtikelPacktisch);
            public const string SelectLagerPlatz = nameof(Plusbuchung) + "." + nameof(SelectLagerPlatz);
            public const string SelectLagerPlatzForArtikel = nameof(Plusbuchung) + "." + nameof(SelectLagerPlatzForArtikel);
        }

        /// <summary>
        /// Retoure.SelectZustand gives "Retoure.SelectZustand", distinct from
        /// "Artikelzustand.SelectZustand".
        /// </summary>
        public static class Retoure
        {
            public const string SelectAuftrag = nameof(Retoure) + "." + nameof(SelectAuftrag);
            public const string SelectArtikel = nameof(Retoure) + "." + nameof(SelectArtikel);
            public const string SelectReturnReason = nameof(Retoure) + "." + nameof(SelectReturnReason);
            public const string SelectZustand = nameof(Retoure) + "." + nameof(SelectZustand);
            public const string SelectLagerPlatz = nameof(Retoure) + "." + nameof(SelectLagerPlatz);
        }

        /// <summary>
        /// RollendeKommissionierung and Sammelkommissionierung both declare CreatePickliste and
        /// PickArtikel, yielding four distinct strings through their prefixes.
        /// </summary>
        public static class RollendeKommissionierung
        {
            public const string SelectPickwagen = nameof(RollendeKommissionierung) + "." + nameof(SelectPickwagen);
            public const string CreatePickliste = nameof(RollendeKommissionierung) + "." + nameof(CreatePickliste);
            public const string PickArtikel = nameof(RollendeKommissionierung) + "." + nameof(PickArtikel);
            public const string SelectBox = nameof(RollendeKommissionierung) + "." + nameof(SelectBox);
            public const string Boxen = nameof(RollendeKommissionierung) + "." + nameof(Boxen);
            /// <summary>
            /// Unlike its neighbours, this value is written out rather than taken from nameof. It
            /// is "RollendeKommissionierung.SelectedBoxen", not "…BoxenSelected", and renaming the
            /// member leaves the text unchanged.
            /// </summary>
            public const string BoxenSelected = nameof(RollendeKommissionierung) + ".SelectedBoxen";
            public const string ArtikelInBox = nameof(RollendeKommissionierung) + "." + nameof(ArtikelInBox);
            public const string BoxenUmpacken = nameof(RollendeKommissionierung) + "." + nameof(BoxenUmpacken);
        }

        /// <summary>
        /// SelectQuellLagerPlatz appears here and in Umlagerung; the values
        /// "SammelUmlagerung.SelectQuellLagerPlatz" and "Umlagerung.SelectQuellLagerPlatz" stay
        /// distinct.
        /// </summary>
        public static class SammelUmlagerung
        {
            public const string SelectUmlagerungsPlatz = nameof(SammelUmlagerung) + "." + nameof(SelectUmlagerungsPlatz);
            public const string SelectQuellLagerPlatz = nameof(SammelUmlagerung) + "." + nameof(SelectQuellLagerPlatz);
            public const string SelectArtikelForUmlagerungsPlatz = nameof(SammelUmlagerung) + "." + nameof(SelectArtikelForUmlagerungsPlatz);
            public const string SelectArtikelForZielPlatz = nameof(SammelUmlagerung) + "." + nameof(SelectArtikelForZielPlatz);
            public const string SelectZielLagerPlatzForArtikelList = nameof(SammelUmlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
            public const string SelectZielLagerPlatzForKomplettenPlatz = nameof(SammelUmlagerung) + "." + nameof(SelectZielLagerPlatzForKomplettenPlatz);
            public const string SelectLager = nameof(SammelUmlagerung) + "." + nameof(SelectLager);
        }

        /// <summary>
        /// Every Sammelkommissionierung key has the form "Sammelkommissionierung.&lt;member&gt;";
        /// for example PickArtikel gives "Sammelkommissionierung.PickArtikel".
        /// </summary>
        public static class Sammelkommissionierung
        {
            public const string SelectPickliste = nameof(Sammelkommissionierung) + "." + nameof(SelectPickliste);
            public const string CreatePickliste = nameof(Sammelkommissionierung) + "." + nameof(CreatePickliste);
            public const string PickArtikel = nameof(Sammelkommissionierung) + "." + nameof(PickArtikel);
        }

        public static class Settings
        {
            /// <summary>
            /// Settings.Overview evaluates to "Settings.Overview".
            /// </summary>
            public const string Overview = nameof(Settings) + "." + nameof(Overview);
            public const string MobileServerList= nameof(Settings) + "." + nameof(MobileServerList);
            public const string EnterMobileServer = nameof(Settings) + "." + nameof(EnterMobileServer);
            public const string BluetoothScanner = nameof(Settings) + "." + nameof(BluetoothScanner);
            public const string Sounds = nameof(Settings) + "." + nameof(Sounds);
            public const string Input = nameof(Settings) + "." + nameof(Input);
            public const string View = nameof(Settings) + "." + nameof(View);
            public const string MengenEingabeLayout = nameof(Settings) + "." + nameof(MengenEingabeLayout);
            public const string Log = nameof(Settings) + "." + nameof(Log);
            public const string Licenses = nameof(Settings) + "." + nameof(Licenses);
            public const string License = nameof(Settings) + "." + nameof(License);
            /// <summary>
            /// The text is fixed as "Settings.Dashboard", so it does not follow the member name
            /// DashboardLayout.
            /// </summary>
            public const string DashboardLayout = nameof(Settings) + ".Dashboard";
            /// <summary>
            /// The value is "Settings.Transfer", written out, so it does not follow the member name
            /// TransferPage.
            /// </summary>
            public const string TransferPage = nameof(Settings) + ".Transfer";
            public const string Barcode = nameof(Settings) + "." + nameof(Barcode);
            public const string EnterFeedbackPage = nameof(Settings) + "." + nameof(EnterFeedbackPage);
            /// <summary>
            /// The value is "Settings.SendBugReport", which drops the "Page" suffix of the member
            /// name; EnterFeedbackPage above keeps its suffix because it uses nameof.
            /// </summary>
            public const string SendBugReportPage = nameof(Settings) + ".SendBugReport";
            public const string CreateOrUpdateQuickButtton = nameof(Settings) + "." + nameof(CreateOrUpdateQuickButtton);
        }

        public static class Startup
        {
            /// <summary>
            /// Startup.EnterMobileServer is "Startup.EnterMobileServer" and
            /// Settings.EnterMobileServer is "Settings.EnterMobileServer", so the two keys never
            /// coincide.
            /// </summary>
            public const string EnterMobileServer = nameof(Startup) + "." + nameof(EnterMobileServer);
            public const string TokenAuthorization = nameof(Startup) + "." + nameof(TokenAuthorization);
            public const string Login = nameof(Startup) + "." + nameof(Login);
        }

        /// <summary>
        /// Umlagerung.SelectQuellLagerPlatzForArtikel gives
        /// "Umlagerung.SelectQuellLagerPlatzForArtikel", a separate key from the group's
        /// SelectQuellLagerPlatz.
        /// </summary>
        public static class Umlagerung
        {
            public const string SelectQuellLagerPlatz = nameof(Umlagerung) + "." + nameof(SelectQuellLagerPlatz);
            public const string SelectQuellLagerPlatzForArtikel = nameof(Umlagerung) + "." + nameof(SelectQuellLagerPlatzForArtikel);
            public const string SelectArtikel = nameof(Umlagerung) + "." + nameof(SelectArtikel);
            public const string SelectZielLagerPlatzForArtikelList = nameof(Umlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
        }

        public static class Wareneingang
        {
            public const string SelectBestellungOrLieferant = nameof(Wareneingang) + "." + nameof(SelectBestellungOrLieferant);
            public const string SelectArtikel = nameof(Wareneingang) + "." + nameof(SelectArtikel);
            public const string SelectLagerPlatz = nameof(Wareneingang) + "." + nameof(SelectLagerPlatz);
            /// <summary>
            /// This value is written out as "Wareneingang.Einkaufspreis", so it does not match the
            /// member name EnterEinkaufswert.
            /// </summary>
            public const string EnterEinkaufswert = nameof(Wareneingang) + ".Einkaufspreis";
        }
    }
}
