/*
 * Extends the Kommissionierung lagerplatz request with a Name string alongside the inherited
 * PicklistenPosId.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetLagerPlatzForKommissionierungByNameServiceRequest : IGetLagerPlatzForKommissionierungServiceRequest
{
    string Name { get; set; }
}
