/*
 * Object request answered with an Inventur and taking only an integer AnzahlPlatz.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface ICreateInventurServiceRequest : IServiceObjectRequest<Model.Inventur.Inventur>
{
    int AnzahlPlatz { get; set; }
}
