using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    /// <summary>
    /// Maps a server permission into the client Berechtigung.
    /// </summary>
    public static class BerechtigungDtoExtensions
    {
        /// <summary>
        /// A permission without key gets key 0.
        /// </summary>
        public static Berechtigung Map(this BerechtigungDto source)
        {
            return new Berechtigung()
            {
                Key = source.BerechtigungKey?.kBerechtigung ?? 0,
                Name = source.Name,
                Beschreibung = source.Beschreibung,
            };
        }
    }
}
