/*
 * Has the same three members as IEinlagerungServiceRequest (an Einlagerung, a WarenLagerPlatz and
 * IgnoreWarnings) but is typed through IServiceObjectRequest with FreierWareneingangResult instead
 * of EinlagerungResult.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IFreierWareneingangServiceRequest : IServiceObjectRequest<FreierWareneingangResult>
    {
        Model.WarenBuchung.Einlagerung Einlagerung { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
