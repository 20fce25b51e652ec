/*
 * Describes a request typed through IServiceListRequest with EmptyWarenLagerPlatzVorschlag, taking
 * an integer ArtikelId and a boolean AttendSort flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILeerePlaetzeFuerArtikelServiceRequest : IServiceListRequest<EmptyWarenLagerPlatzVorschlag>
    {
        int ArtikelId { get; set; }
        bool AttendSort { get; set; }
    }
}
