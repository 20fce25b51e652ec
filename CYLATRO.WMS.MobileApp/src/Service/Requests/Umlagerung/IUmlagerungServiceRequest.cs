/*
 * Describes a request typed through IServiceObjectRequest with EinlagerungResult, the same result
 * type as IEinlagerungServiceRequest. It carries a SammelWarenBuchung, an integer QuellplatzKey, a
 * WarenLagerPlatz Zielplatz and an IgnoreWarnings flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IUmlagerungServiceRequest : IServiceObjectRequest<EinlagerungResult>
    {
        SammelWarenBuchung SammelWarenBuchung { get; set; }
        
        int QuellplatzKey { get; set; }
        WarenLagerPlatz Zielplatz { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
