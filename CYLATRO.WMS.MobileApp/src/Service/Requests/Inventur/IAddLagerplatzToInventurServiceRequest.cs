/*
 * Request contract naming an Inventur by InventurId together with a LagerPlatzName, answered with
 * LagerPlatzInventurDaten.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IAddLagerplatzToInventurServiceRequest : IServiceObjectRequest<LagerPlatzInventurDaten>
{
    int InventurId { get; set; }

    string LagerPlatzName { get; set; }
}
