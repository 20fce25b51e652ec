/*
 * No members; shares IGetBuchenArtikelForInventur's contract with IGetAusbuchenArtikelForInventur
 * as a distinct type.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IGetEinbuchenArtikelForInventur : IGetBuchenArtikelForInventur
    {
    }
}
