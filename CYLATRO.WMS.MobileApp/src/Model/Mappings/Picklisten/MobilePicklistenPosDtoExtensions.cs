/*
 * Maps one pick list position into the app model. It derives the amount to pick, unwraps the
 * storage-place and position keys, and maps the article (with stock info), box places, storage
 * entries, best-before and batch combinations and the AutoStore bin through their own Map
 * extensions.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Utils;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePicklistenPosDtoExtensions
    {
        public static PicklistenPosition Map(this Mobile.Contracts.TransferObjects.Picklisten.MobilePicklistenPosDto source)
        {
            // PickAnzahl is not copied directly. MengenUtils.GetAnzahl derives it from both
            // PickAnzahl and PickMenge. Each nested list or object that is null stays null, and
            // missing keys give 0.
            return new PicklistenPosition
            {
                PickAnzahl = MengenUtils.GetAnzahl(source.PickAnzahl, source.PickMenge),
                WarenLagerPlatzName = source.WarenLagerPlatzName,
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                Artikel = source.Artikel?.MapToArtikelWithLagerbestandInfo(),
                IsChargenPflicht = source.IsChargenPflicht,
                IsMhdPflicht = source.IsMhdPflicht,
                BoxPlatz = source.BoxPlatz?.Select(item => item.Map()).ToList(),
                ArtikelSpeicherList = source.ArtikelSpeicherList?.Select(item => item.Map()).ToList(),
                ValidMhdChargeCombinations = source.ValidMhdChargeCombinations?.Select(item => item.Map()).ToList(),
                SelectedMhdChargeCombination = source.SelectedMhdChargeCombination?.Map(),
                Key = source.PicklistePosKey?.kPicklistePos ?? 0,
                AutoStoreBin = source.AutoStoreBin?.Map()
            };
        }
    }
}
