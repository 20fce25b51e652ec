/*
 * Builds the pick request DTO from a PickArtikelInfo in two steps. The shared article-info fields
 * come from the general article-info mapping. The pick-specific keys, location list, handling
 * modes, subset values and AutoStore data are then set on top.
 */
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class PickArtikelInfoExtensions
    {
        public static MobilePickArtikelInfoDto Map(this PickArtikelInfo source)
        {
            // Called by class name rather than as source.Map(), which would resolve to this more
            // specific overload.
            MobileWarenBuchungArtikelInfoWithArtikelKeyDto warenBuchungArtikelInfoDto = WarenBuchungArtikelInfoExtensions.Map(source);

            MobilePickArtikelInfoDto target = new MobilePickArtikelInfoDto();
            // Every assignment below comes after this call, so those values replace whatever it
            // set, including SubsetNumber.
            target.AssignValuesFromObject(warenBuchungArtikelInfoDto);

            target.PicklistePosKey = new PicklistePosKey(source.PicklistePosKey);
            target.BoxPlatzKey = new BoxPlatzKey(source.BoxPlatzKey);
            target.WarenLagerPlatzList = source.WarenLagerPlatzList?.Select(p => p.Map())?.ToList();
            // Both handling enums are cast by numeric value, so the model enums and the contract
            // enums must keep the same numbering.
            target.MindermengenHandling = (global::CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung.MobilePickArtikelMindermengenHandling)source.MindermengenHandling;
            target.FehlmengenHandling = (global::CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung.MobilePickArtikelFehlmengenHandling)source.FehlmengenHandling;
            target.SubsetNumber = source.SubsetNumber;
            target.SubsetEingabeValues = source.SubsetValues?.Select(s => s.Map()).ToList();
            target.AutoStoreWarenBuchung = source.AutoStoreWarenBuchung?.Map();

            target.Artikel = source.ArtikelNummer;

            return target;
        }
    }
}
