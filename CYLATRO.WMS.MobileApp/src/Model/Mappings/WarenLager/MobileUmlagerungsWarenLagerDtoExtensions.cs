/*
 * Maps a MobileUmlagerungsWarenLagerDto to an UmlagerungsWarenLager, casting the warehouse type
 * and unwrapping the warehouse and storage-place keys to plain ids.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLager
{
    public static class MobileUmlagerungsWarenLagerDtoExtensions
    {
        /// <summary>
        /// A DTO without a key object yields id 0, so callers see 0 rather than null.
        /// </summary>
        public static UmlagerungsWarenLager Map(this MobileUmlagerungsWarenLagerDto source) =>
            new UmlagerungsWarenLager
			{
				WarenLagerKey = source.WarenLagerKey?.kWarenlager ?? 0,
				LagerTyp = (global::CYLATRO.WMS.MobileApp.Model.WarenLager.UmlagerungsWarenLager.WarenLagerTyp)source.LagerTyp,
				WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
				Beschreibung = source.Beschreibung,
				Kuerzel = source.Kuerzel,
				Name = source.Name,
			};
    }
}
