
/*
 * No members; a distinct type with the contract of IGetAllArtikelAufWarenLagerPlatzServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest : IGetAllArtikelAufWarenLagerPlatzServiceRequest
    {
    }
}
