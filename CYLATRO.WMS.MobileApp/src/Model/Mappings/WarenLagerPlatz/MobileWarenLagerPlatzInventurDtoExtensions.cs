/*
 * Maps a MobileWarenLagerPlatzInventurDto to WarenLagerPlatzInventur, carrying the actual and
 * target quantities and the InvGezaehlt flag along with the place's name, status, type and key.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileWarenLagerPlatzInventurDtoExtensions
    {
        /// <summary>
        /// The base fields are set directly rather than through the WarenLagerPlatz mapping, so a
        /// change there has to be repeated here.
        /// </summary>
        public static WarenLagerPlatzInventur Map(this MobileWarenLagerPlatzInventurDto source)
            => new WarenLagerPlatzInventur
            {
                Typ = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzTyp)source.Typ,
                IstMenge = source.IstMenge,
                SollMenge = source.SollMenge,
                InvGezaehlt = source.InvGezaehlt,
                Name = source.Name,
                Status = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzStatus)source.Status,
                Key = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
            };
    }
}
