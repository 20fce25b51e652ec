/*
 * Minimal keyed order model that holds only a BestellNr string.
 */
namespace CYLATRO.WMS.MobileApp.Model.Bestellung;

public class Bestellung : KeyObject
{
    public string BestellNr { get; set; }
}
