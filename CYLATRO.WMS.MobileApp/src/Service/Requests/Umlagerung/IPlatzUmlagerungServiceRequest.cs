/*
 * Describes a request typed through IServiceObjectRequest with PlatzWarenBuchungSuccessfull. It
 * carries a PlatzWarenBuchung, an integer QuellplatzKey, a Zielplatz given as a WarenLagerPlatz,
 * and an IgnoreWarnings flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public interface IPlatzUmlagerungServiceRequest : IServiceObjectRequest<PlatzWarenBuchungSuccessfull>
    {
        PlatzWarenBuchung PlatzWarenBuchung { get; set; }
        
        int QuellplatzKey { get; set; }
        WarenLagerPlatz Zielplatz { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
