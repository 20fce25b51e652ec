/*
 * List request yielding BoxPlatzArtikel entries for the article given by ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IFindBoxByArtikel : IServiceListRequest<BoxPlatzArtikel>
{
    int ArtikelId { get; set; }
}
