
/*
 * Adds no members; a distinct type with the contract of
 * IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public interface IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest : IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest
    {
    }
}
