/*
 * Describes a request typed through IServiceObjectRequest with WarenBuchungSuccessfull, carrying
 * one SingleWarenBuchung, a WarenLagerPlatz and an IgnoreWarnings flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung
{
    public interface IPlusbuchungServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
    {
        SingleWarenBuchung WarenBuchung { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
