/*
 * Request contract with the same inputs as IAddLagerplatzToInventurServiceRequest, an InventurId
 * and a LagerPlatzName, and the same LagerPlatzInventurDaten result.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface ISelectLagerPlatzServiceRequest : IServiceObjectRequest<LagerPlatzInventurDaten>
{
    int InventurId { get; set; }

    string LagerPlatzName { get; set; }
}
