using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

/// <summary>
/// Box values are per box, the Artikel variants per article.
/// </summary>
public class BoxPlatzArtikel : BoxPlatz
{
    /// <summary>
    /// Nummer der Bestellung zu der der Retourenauftrag erstellt werden soll
    /// </summary>
    public string Bestellung { get; set; }
        
    /// <summary>
    /// Menge der bereits gebuchten Artikel im Box Platz
    /// </summary>
    public decimal SollMengeInBox { get; set; }

    /// <summary>
    /// Menge der noch gebuchten Artikel im Box Platz
    /// </summary>
    public decimal IstMengeInBox { get; set; }

    /// <summary>
    /// Bestandsinformationen eines Artikels bezogen auf die Bestellung
    /// </summary>
    public decimal IstMengeInBoxArtikel { get; set; }

    /// <summary>
    /// Bestandsinformationen eines Artikels bezogen auf einen Box Platz
    /// </summary>
    public decimal SollMengeInBoxArtikel { get; set; }
}
