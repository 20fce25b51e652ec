/*
 * Maps two storage-place suggestion DTOs. MobileWarenLagerPlatzVorschlagDto becomes an
 * EmptyWarenLagerPlatzVorschlag with totals and flags set directly.
 * MobileAssignedWarenLagerPlatzVorschlagDto becomes an
 * AssignedWarenLagerPlatzVorschlagWithMhdCharge built on the Mhd and Charge article mapping.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileWarenLagerPlatzVorschlagDtoExtensions
    {
		public static EmptyWarenLagerPlatzVorschlag Map(this MobileWarenLagerPlatzVorschlagDto source) =>
            new EmptyWarenLagerPlatzVorschlag
            {
                AnzahlGesammt = source.AnzahlGesammt,
                AnzahlGesammtReserviert = source.AnzahlGesammtReserviert,
                IsVorgabe = source.IsVorgabe,
                IsPlatzWoArtikelLag = source.IsPlatzWoArtikelLag,
                Name = source.Name,
                Status = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzStatus)source.Status,
                Key = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
            };

        /// <summary>
        /// AnzahlAktuell is assigned after AssignValuesFrom, so AnzahlArtikel replaces any count
        /// copied over from the GetAnzahl result of the base mapping.
        /// </summary>
        public static AssignedWarenLagerPlatzVorschlagWithMhdCharge Map(this MobileAssignedWarenLagerPlatzVorschlagDto source)
        {
            var sourceArticle = MobileWarenLagerPlatzArtikelWithMhdChargeDtoExtensions.Map(source);
            var result = new AssignedWarenLagerPlatzVorschlagWithMhdCharge();
            result.AssignValuesFrom(sourceArticle);

            result.AnzahlAktuell = source.AnzahlArtikel;
            result.AnzahlReserviert = source.AnzahlArtikelReserviert;
            result.IsVorgabe = source.IsVorgabe;

            return result;
        }
    }
}
