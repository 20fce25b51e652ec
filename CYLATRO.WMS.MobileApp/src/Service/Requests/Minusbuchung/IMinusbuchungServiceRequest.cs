/*
 * Object request answered with WarenBuchungSuccessfull, carrying one SingleWarenBuchung together
 * with a WarenLagerPlatz.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;

public interface IMinusbuchungServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
{
    SingleWarenBuchung WarenBuchung { get; set; }

    WarenLagerPlatz LagerPlatz { get; set; }
}
