using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Benutzer
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBenutzerContactDetailsDto"/>.
    /// </summary>
    public static class MobileBenutzerContactDetailsDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="BenutzerContactDetails"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static BenutzerContactDetails Map(this MobileBenutzerContactDetailsDto source)
        {
            // Unlike the other mappers, this one has no fallback for the key. BenuterKey must be
            // set, or a NullReferenceException is thrown.
            var model = new BenutzerContactDetails()
            {
                Email = source.Email,
                Firma = source.Firma,
                Telefon = source.Telefon,
                AuthId = source.AuthId,
                Name = source.Name,
                LoginName = source.LoginName,
                Key = source.BenuterKey.kBenutzer
            };

            return model;
        }
    }
}
