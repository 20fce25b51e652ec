/*
 * Groups the results of one info search into three lists: articles with stock info, storage slots,
 * and box slots with their storage-slot name. A list stays null unless it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info
{
    public class MobileInfoSearchResultDto
    {
        [DataMember]
        public List<MobileArtikelWithLagerbestandInfoDto> Artikel { get; set; }

        [DataMember]
        public List<MobileWarenLagerPlatzDto> LagerPlaetze { get; set; }

        [DataMember]
        public List<MobileBoxPlatzSearchResultDto> BoxPlaetze { get; set; }
    }
}
