/*
 * Describes a request typed through IServiceObjectRequest with ArtikelSubsetStock, identified by
 * an ArtikelId, a LagerPlatzId and a string TeilmengenNummer together.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public interface IGetTeilmengenBestandServiceRequest : IServiceObjectRequest<ArtikelSubsetStock>
    {
        int ArtikelId { get; set; }
        int LagerPlatzId { get; set; }
        string TeilmengenNummer { get; set; }
    }
}
