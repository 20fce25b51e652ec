/*
 * Describes a request typed through IServiceListRequest with WarenLagerPlatzWithMenge, taking an
 * ArtikelId, an Mhd held as DateTime, and a Charge string. System is imported for DateTime.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IPlaetzeWithSameMhdChargeServiceRequest : IServiceListRequest<WarenLagerPlatzWithMenge>
    {
        int ArtikelId { get; set; }
        DateTime Mhd { get; set; }
        string Charge { get; set; }
    }
}
