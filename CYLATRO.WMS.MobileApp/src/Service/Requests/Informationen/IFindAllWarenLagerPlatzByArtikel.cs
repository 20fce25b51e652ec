/*
 * Group-list request yielding GroupedWarenLagerPlatzArtikelWithMhdCharge entries for the article
 * given by ArtikelId.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IFindAllWarenLagerPlatzByArtikel : IServiceGroupListRequest<GroupedWarenLagerPlatzArtikelWithMhdCharge>
{
    int ArtikelId { get; set; }
}
