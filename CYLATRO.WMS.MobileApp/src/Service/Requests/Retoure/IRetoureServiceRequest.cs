/*
 * Describes a request typed through IServiceObjectRequest with RetoureWarenBuchungSuccessfull. It
 * carries a WarenBuchungRetoure, a WarenLagerPlatz, an IgnoreWarnings flag and an Auftrag, which
 * here is a plain int.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IRetoureServiceRequest : IServiceObjectRequest<RetoureWarenBuchungSuccessfull>
    {
        WarenBuchungRetoure WarenBuchung { get; set; }
        WarenLagerPlatz WarenLagerPlatz { get; set; }
        int Auftrag { get; set; }
        bool IgnoreWarnings { get; set; }
    }
}
