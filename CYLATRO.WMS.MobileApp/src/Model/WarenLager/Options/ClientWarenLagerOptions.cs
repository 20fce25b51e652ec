/*
 * Adds device-side settings to the basic warehouse options: confirmation and scan-free switches
 * for picking, receiving and replenishment, delivery note entry mode, storage place settings for
 * receipts and returns, AutoStore availability and capacity steps, and permanent inventory
 * behaviour.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLager.Options
{
    /// <summary>
    /// Derives from the basic options, so one instance carries both the warehouse-wide and the
    /// device-side switches.
    /// </summary>
    public class ClientWarenLagerOptions : BasicWarenLagerOptions
    {
        public bool IstPickenMobileBoxenFuellenBestaetigen { get; set; }
        public bool IstPickenMobileMengeBestaetigen { get; set; }
        public bool IstPickenMobileBoxenDirektTauschen { get; set; }
        public bool IstPickenMobileOhneScan { get; set; }
        public bool IstWeEkEingabe { get; set; }
        public LieferscheinEingabeStatus LieferscheinEingabe { get; set; }
        public bool IstSelectPlatzByTouch { get; set; }
        public int WeWarenLagerPlatz { get; set; }
        public int RetourenWarenLagerPlatz { get; set; }
        public bool IstCreateInventurNumberOfPlatzManuel { get; set; }
        public bool IsWmsLager { get; set; }
        public bool IstWareingangOhneScan { get; set; }
        public bool IstNachschubOhneScan { get; set; }
        public bool IstLagerplatzBestaetigenActive { get; set; }
        public bool IsAutoStoreAvailable { get; set; }
        public int AutoStoreContentCapacitySteps { get; set; }
        public bool VersandHinweisBestaetigen { get; set; }
        public bool IstPermanentInventurProcedureSkip { get; set; }
        public bool IstPermanentInventurProcedureDirekt { get; set; }
        public bool IstPermanentInventurCheckList { get; set; }
        public bool IsMixMhdChargenHinweisEnabled { get; set; }
        public bool IstMobileInventurOhneVorladen { get; set; }
    }
}
