/*
 * No members; a distinct type with the contract of IGetBuchenArtikelForInventur.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IGetAusbuchenArtikelForInventur : IGetBuchenArtikelForInventur
    {
    }
}
