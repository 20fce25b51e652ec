
/*
 * No members; shares IGetAllArtikelInBoxServiceRequest's contract with the SecondBox request as a
 * distinct type.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IGetAllArtikelInFirstBoxServiceRequest : IGetAllArtikelInBoxServiceRequest
    {
    }
}
