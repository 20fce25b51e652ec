using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileNachschubSearchResultDtoExtensions
    {
        /// <summary>
        /// Nothing checks source for null, so a null DTO throws on the first property access.
        /// </summary>
        public static NachschubSearchResult Map(this MobileNachschubSearchResultDto source)
        {            
            // A set picklist key wins, and the result is typed as a picklist. Otherwise the
            // storage place key is used, and a missing one gives 0. The place is typed as a box
            // place only when WarenLagerPlatzType is Boxenplatz, otherwise as a pick cart
            // place.
            return new NachschubSearchResult
            {
                Key = !source.PicklisteKey.IsNullOrNew()? source.PicklisteKey.kPickliste : source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                Name = source.Name,
                AnzahlAuftrage = source.AnzahlAuftrage,
                ArtikelMenge = source.ArtikelMenge,
                ResultTyp = source.PicklisteKey.IsNullOrNew() ? source.WarenLagerPlatzType == WarenlagerPlatzTyp.Boxenplatz ? NachschubSearchResultType.Boxenplatz : NachschubSearchResultType.Pickwagen : NachschubSearchResultType.Pickliste
            };
        }
    }
}
