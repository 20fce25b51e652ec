using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileBereichForNachschubProduktionDtoExtensions
    {
        public static BereichForNachschubProduktion Map(this MobileBereichForNachschubProduktionDto source)
        {
            // The area type follows the keys: a storage place wins over a workbench. With neither
            // set, or only new keys, it is the area itself (WarenBereich).
            return new BereichForNachschubProduktion()
            {
                BereichKey = source.BereichKey?.kLagerBereich ?? 0,
                ArbeitsPlatzKey = source.WorkbenchKey?.kWorkbenchKey ?? 0,
                LagerPlatzKey = source.LagerPlatzKey?.kWarenLagerPlatz ?? 0,
                Name = source.Name,
                SearchKeyword = source.SearchKeyword,
                Menge = source.Menge,
                BereichType = source.LagerPlatzKey.IsNullOrNew()
                    ? source.WorkbenchKey.IsNullOrNew()
                        ? NachschubBereichType.WarenBereich
                        : NachschubBereichType.Workbench
                    : NachschubBereichType.WarenLagerPlatz
            };
        }
    }
}
