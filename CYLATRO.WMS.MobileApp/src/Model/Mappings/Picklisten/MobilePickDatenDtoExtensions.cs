/*
 * Maps the pick data sent to the app into its model. It unwraps keys to plain numbers and maps the
 * nested positions, boxes and box-swap or repack results through their own Map extensions.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.Result;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePickDatenDtoExtensions
    {
        public static PickDaten Map(this MobilePickDatenDto source)
        {
            // Key fields fall back to 0 when their key object is null. InventurCreated holds only
            // the storage-place number from the returned key.
            return new PickDaten
            {
                PicklisteKey = source.PicklisteKey?.kPickliste ?? 0,
                PicklisteNr = source.PicklisteNr,
                PicklistenPos = source.PicklistenPositionen?.Select(p => p.Map()).ToList() ?? (source.PicklistenPos == null ? null : new System.Collections.Generic.List<PicklistenPosition> { source.PicklistenPos?.Map() }),
                PicklistenMenge = source.PicklistenMenge,
                PicklistenPickedMenge = source.PicklistenPickedMenge,
                AnzahlBestellungen = source.AnzahlBestellungen,
                Boxen = source.Boxen?.Select(item => item.Map()).ToList(),
                BoxenTauschenResult = source.BoxenTauschenResult?.Map(),
                BoxenUmpacken = source.BoxenUmpacken?.Map(),
                NextLagerPlatzName = source.NextLagerPlatzName,
                VorlageMhdMinHaltbar = source.VorlageMhdMinHaltbar,
                VorlageMhdAuchAngelaufen = source.VorlageMhdAuchAngelaufen,
                ActiveUserKey = source.ActiveUserKey?.kBenutzer ?? 0,
                ActiveUserName = source.ActiveUserName,
                InventurCreated = source.InventurCreated?.kWarenLagerPlatz ?? 0
            };
        }
    }
}
