/*
 * Maps a MobileNachschubZielbereichDto into NachschubZielbereich, keeping each of the three Ziel
 * targets as a key number and name pair.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileNachschubZielbereichDtoExtensions
    {
        public static NachschubZielbereich Map(this MobileNachschubZielbereichDto source)
        {            
            // Each key is flattened separately, so a missing key becomes 0 while its name is still
            // copied, and a 0 key can sit beside a non-null name. The ArbeitsPlatz number is read
            // from kWorkbenchKey.
            return new NachschubZielbereich
            {
                ZielLagerBereichKey = source.ZielLagerBereichKey?.kLagerBereich ?? 0,
                ZielLagerBereichName = source.ZielLagerBereichName,
                ZielLagerPlatzKey = source.ZielLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                ZielLagerPlatzName = source.ZielLagerPlatzName,
                ZielArbeitsPlatzKey = source.ZielArbeitsPlatzKey?.kWorkbenchKey ?? 0,
                ZielArbeitsPlatzName = source.ZielArbeitsPlatzName
            };
        }
    }
}
