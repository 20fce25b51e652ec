/*
 * Adds one flag, MatchPicklistenVorlage, to the inherited storage-place article data that carries
 * MHD and Charge.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class AlternativWarenLagerPlatzForPickliste : WarenLagerPlatzArtikelWithMhdCharge, IAlternativWarenLagerPlatzForPickliste
    {
        public bool MatchPicklistenVorlage { get; set; }
    }
}
