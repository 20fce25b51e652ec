/*
 * Describes a request typed through IServiceObjectRequest with EinlagerungResult, carrying an
 * Einlagerung, a WarenLagerPlatz and an IgnoreWarnings flag. Einlagerung is written with its
 * Model.WarenBuchung qualifier.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEinlagerungServiceRequest : IServiceObjectRequest<EinlagerungResult>
    {
        Model.WarenBuchung.Einlagerung Einlagerung { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
