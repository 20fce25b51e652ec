/*
 * Holds warehouse-wide process switches for the app: whether the charge, best-before and shipping
 * box processes are active, where a comment is mandatory, how over-delivery is treated, and
 * whether and at what period and interval inventories may be created. The properties are plain
 * auto-properties, so setting them raises no change notification despite the observable base.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Model.WarenLager.Options
{
    public class BasicWarenLagerOptions : ObservableObject
    {
        public bool IstProzessChargenAktiv { get; set; }
        public bool IstProzessMhdAktiv { get; set; }
        public bool IstVersandprozessEazyShippingAktiv { get; set; }
        public bool IstVersandboxenProzessAktiv { get; set; }
        public bool IstVersandboxenProzessmitRoKoAktiv { get; set; }
        public bool IstVersandprozessRoKoAktiv { get; set; }
        public bool IstKommentarPflichtMinusbuchung { get; set; }
        public bool IstKommentarPflichtPlusbuchung { get; set; }
        public bool IstKommentarPflichtUmlagerung { get; set; }
        public bool IstKommentarPflichtInventur { get; set; }
        public bool IstKommentarPflichtArtikelZustandAendern { get; set; }
        public bool IstUeberlieferungAllowed { get; set; }
        public bool IstUeberlieferungNachfragen { get; set; }
        public bool IsCreateInventurActive { get; set; }
        public  TimeInterval CreateInventurMobilePeriod { get; set; }
        public  int CreateInventurMobileInterval { get; set; }
        public bool IstWareingangBestellungAnzeigen { get; set; }
    }
}
