/*
 * Booking result for storing goods. It adds to WarenBuchungSuccessfull the booked quantity and
 * piece count, per-article errors, successful entries and a package. AssignValuesFrom copies the
 * base fields, and it also copies these extra fields when the source is itself an
 * EinlagerungResult.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class EinlagerungResult : WarenBuchungSuccessfull
    {
        public decimal ErfolgreichGebuchteMenge { get; set; }

        public decimal ErfolgreichGebuchteStueckzahl { get; set; }

        public List<ArtikelError> FehlerBeiArtikelEingabe { get; set; }

        public List<EinlagerungSuccesfull> ErfolgreichGebucht { get; set; }

        public LieferAvisPaket ErfolgreichGebuchtesPaket { get; set; }

        public override void AssignValuesFrom(WarenBuchungSuccessfull other)
        {
            base.AssignValuesFrom(other);

            // Sources of other subtypes contribute only the base fields. The lists are shared by
            // reference, not copied.
            if (other is EinlagerungResult result)
            {
                ErfolgreichGebuchteMenge      = result.ErfolgreichGebuchteMenge;
                ErfolgreichGebuchteStueckzahl = result.ErfolgreichGebuchteStueckzahl;
                FehlerBeiArtikelEingabe       = result.FehlerBeiArtikelEingabe;
                ErfolgreichGebucht            = result.ErfolgreichGebucht;
                ErfolgreichGebuchtesPaket     = result.ErfolgreichGebuchtesPaket;
            }
        }
    }
}
