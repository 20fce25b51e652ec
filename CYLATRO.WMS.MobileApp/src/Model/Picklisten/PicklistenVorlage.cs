namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    /// <summary>
    /// Template from which pick lists are built. AnzahlReservierterAuftraege stays -1 until it is
    /// loaded, so it can be told apart from a real 0.
    /// </summary>
    public class PicklistenVorlage : KeyObject
    {
        public string Name { get; set; }
        public int AuftragKey { get; set; }
        public string Color { get; set; }

        public PicklistenVorlageTyp PicklistenVorlagenTyp { get; set; }
        public string? Kommentar { get; set; }

        // Wenn der Wert nicht geladen wird, dann ist der Wert -1
        public int AnzahlReservierterAuftraege { get; set; } = -1;

        public int QuickSlot { get; set; }
    }
}
