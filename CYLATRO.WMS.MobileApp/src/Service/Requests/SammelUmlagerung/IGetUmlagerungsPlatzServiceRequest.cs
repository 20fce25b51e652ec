
/*
 * No members; a distinct type with ILagerPlatzWithMengeServiceRequest's contract, which the
 * WarenEingangsPlatz request shares.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    public interface IGetUmlagerungsPlatzServiceRequest : ILagerPlatzWithMengeServiceRequest
    {
    }
}
