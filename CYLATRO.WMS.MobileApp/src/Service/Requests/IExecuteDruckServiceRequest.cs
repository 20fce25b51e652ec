/*
 * Print request that returns a VorlagensetEinstellung. It is defined by the template set type, the
 * object key and the template set key.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IExecuteDruckServiceRequest : IServiceObjectRequest<VorlagensetEinstellung>
{
    VorlagensetTyp DruckVorlagensetTyp { get; set; }
    int ObjectKey { get; set; }
    int VorlagenSetKey { get; set; }
}
