using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Benutzer
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBenutzerDto"/>.
    /// </summary>
    public static class MobileBenutzerDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer Map(this MobileBenutzerDto source)
        {
            // A missing BenuterKey gives Key 0, meaning a user without a server key.
            var model = new CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer()
            {
                Name = source.Name,
                LoginName = source.LoginName,
                Key = source.BenuterKey?.kBenutzer ?? 0
            };

            return model;
        }
    }
}
