
/*
 * No members; a distinct type with IGetAllArtikelAufWarenLagerPlatzServiceRequest's contract,
 * alongside the PermanentInventur check request.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest : IGetAllArtikelAufWarenLagerPlatzServiceRequest
    {
    }
}
