/*
 * An ungrouped storage place suggestion for one charge and best-before row, with the two
 * suggestion flags.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class AssignedWarenLagerPlatzVorschlagWithMhdCharge : WarenLagerPlatzArtikelWithMhdCharge, IWarenLagerPlatzVorschlag
    {
        public bool IsVorgabe { get; set; }
        public bool IsPlatzWoArtikelLag { get; set; }
    }
}
