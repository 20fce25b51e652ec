/*
 * Keyed supplier record with Firma, Land, LieferantNr, Ort and Plz as strings.
 */
namespace CYLATRO.WMS.MobileApp.Model.Lieferant;

public class Lieferant : KeyObject
{
    public string Firma { get; set; }
    public string Land { get; set; }
    public string LieferantNr { get; set; }
    public string Ort { get; set; }
    public string Plz { get; set; }
}
