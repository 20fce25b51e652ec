/*
 * Builds a MobileNachschubProduktionArtikelInfoDto from a NachschubProduktionArtikelInfo by
 * reusing the WarenBuchung artikel-info mapping for the shared fields.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class NachschubProduktionArtikelInfoExtensions
    {
        public static MobileNachschubProduktionArtikelInfoDto Map(this Model.Picklisten.Nachschub.NachschubProduktionArtikelInfo source)
        {            
            var mArtikelInfo = WarenBuchung.WarenBuchungArtikelInfoExtensions.Map(source);
            var result = new MobileNachschubProduktionArtikelInfoDto();
            // The shared values come from the WarenBuchung result through AssignValuesFromObject.
            // PositionKey is set afterwards, so any value the copy wrote there is replaced by a
            // new PicklistePosKey.
            result.AssignValuesFromObject(mArtikelInfo);
            result.PositionKey = new PicklistePosKey(source.PositionKey);
            return result;
        }
    }
}
