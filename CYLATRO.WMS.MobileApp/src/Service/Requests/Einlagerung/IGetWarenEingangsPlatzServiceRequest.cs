
/*
 * No members; a distinct type with ILagerPlatzWithMengeServiceRequest's contract, which
 * IGetUmlagerungsPlatzServiceRequest shares.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Einlagerung
{
    public interface IGetWarenEingangsPlatzServiceRequest : ILagerPlatzWithMengeServiceRequest
    {
    }
}
