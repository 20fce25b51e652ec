/*
 * Serial number entry that also keeps the previous number in OldNummer.
 */
namespace CYLATRO.WMS.MobileApp.Model.Seriennummer
{
    public class EnteredSeriennummer : Seriennummer
    {
        public string OldNummer { get; set; }
    }
}
