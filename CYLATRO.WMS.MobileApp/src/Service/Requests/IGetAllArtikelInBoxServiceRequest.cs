/*
 * List request for ArtikelInBox items, selected by the integer PlatzId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IGetAllArtikelInBoxServiceRequest : IServiceListRequest<ArtikelInBox>
{
    int PlatzId { get; set; }
}
