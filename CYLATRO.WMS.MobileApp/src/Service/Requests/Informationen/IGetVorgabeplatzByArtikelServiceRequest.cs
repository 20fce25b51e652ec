/*
 * Object request returning a Vorgabe for the article given by ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IGetVorgabeplatzByArtikelServiceRequest : IServiceObjectRequest<Vorgabe>
{
    int ArtikelId { get; set; }
}
