/*
 * A grouped storage-place entry for picking that adds a MatchPicklistenVorlage flag.
 * AssignValuesFrom copies the base values, and copies the flag only when the source also
 * implements IAlternativWarenLagerPlatzForPickliste; otherwise the flag keeps its current value.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class LagerPlatzForKommissionierung : GroupedWarenLagerPlatzArtikelWithMhdCharge, IAlternativWarenLagerPlatzForPickliste
    {
        public bool MatchPicklistenVorlage { get; set; }

        public override void AssignValuesFrom(WarenLagerPlatz.WarenLagerPlatz other)
        {
            base.AssignValuesFrom(other);

            if (other is IAlternativWarenLagerPlatzForPickliste artikelPos)
            {
                MatchPicklistenVorlage = artikelPos.MatchPicklistenVorlage;
            }
        }
    }
}
