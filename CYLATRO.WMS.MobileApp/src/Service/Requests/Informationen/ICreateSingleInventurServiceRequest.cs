using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

/// <summary>
/// Starts an inventory with only the passed place using <see cref="Inventur.ICreateAndCompleteInventurServiceRequest"/>
/// that is completed immediately using <see cref="Inventur.ISaveArtikelServiceRequest"/>
/// and <see cref="Inventur.IBucheInventurServiceRequest"/>
/// </summary>
public interface ICreateSingleInventurServiceRequest
    : IServiceObjectRequest<Model.Inventur.Inventur>
{
    /// <summary>
    /// Id of the inventorised place
    /// </summary>
    public int LagerplatzKey { get; set; }
}
