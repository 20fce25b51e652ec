using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Auftrag;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.Auftrag
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileAuftragDto"/>.
    /// </summary>
    public static class MobileAuftragDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="AuftragFromServer"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static AuftragFromServer Map(this MobileAuftragDto source)
        {
            // Both the order key and the return key fall back to 0. RetourenId 0 means the order
            // has no return.
            var result = new AuftragFromServer()
            {
                Key = source.AuftragKey?.kAuftrag ?? 0,
                Adresse = source.Adresse,
                AuftragsNr = source.AuftragsNr,
                Erstellt = source.Erstellt,
                Kundenname = source.Kundenname,
                Lieferdatum = source.Lieferdatum,
                RetourenId = source.RetourenKey?.kRmRetoure ?? 0,
                RetourenNr = source.RetourenNr
            };
            return result;
        }
    }
}
