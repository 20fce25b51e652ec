/*
 * Describes a request typed through IServiceObjectRequest with LagerWarenBuchungSuccessfull.
 * Unlike its Umlagerung siblings, it targets an integer ZielLagerKey instead of a WarenLagerPlatz
 * and has no IgnoreWarnings flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IPlatzInLagerUmlagerungServiceRequest : IServiceObjectRequest<LagerWarenBuchungSuccessfull>
    {
        LagerWarenBuchung LagerWarenBuchung { get; set; }
        
        int QuellplatzKey { get; set; }
        int ZielLagerKey { get; set; }
    }
}
