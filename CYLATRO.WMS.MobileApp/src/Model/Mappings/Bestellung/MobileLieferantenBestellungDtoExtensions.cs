/*
 * Converts a supplier order received from the server into the app model. Key objects are reduced
 * to their numeric ids, with 0 when the key object is null. Status keeps null as null; otherwise
 * it is cast by its numeric value to LieferantenBestellungStatus.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Bestellung;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.Bestellung
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileLieferantenBestellungDto"/>.
    /// </summary>
    public static class MobileLieferantenBestellungDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="LieferantenBestellung"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static LieferantenBestellung Map(this MobileLieferantenBestellungDto source)
        {
            // The cast maps enum members by number, not by name. A server value with no matching
            // member still becomes a LieferantenBestellungStatus holding that number, and no error
            // is raised.
            var result = new LieferantenBestellung()
            {
                BestellNr = source.BestellNr,
                Lieferant = source.Lieferant,
                Erstellt = source.Erstellt,
                Lieferdatum = source.Lieferdatum,
                LieferantenKey = source.LieferantenKey?.kLieferant ?? 0,
                IsExternalWarehouse = source.IsExternalWarehouse,
                Key = source.LieferantenBestellungKey?.klieferantenBestellung ?? 0,
                BezugsAuftragsNr = source.BezugsAuftragsNr,
                FremdbelegNr = source.FremdbelegNr,
                Status = source.Status.HasValue ? (LieferantenBestellungStatus?)source.Status : null,
                Kommentar = source.Kommentar,
                IsUmlagerung = source.IsUmlagerung
            };
               
            // The result is a new, unconnected model object.
            return result;
        }
    }
}
