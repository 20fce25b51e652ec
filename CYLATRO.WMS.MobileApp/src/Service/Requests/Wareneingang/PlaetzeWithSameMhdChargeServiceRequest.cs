/*
 * Pages through the WarenLagerPlatzWithMenge entries for one ArtikelId that match a given Mhd and
 * Charge, ten per page, through ILagerPlatzService.GetWarenLagerPlatzWithSameMhdChargeAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class PlaetzeWithSameMhdChargeServiceRequest : ServiceListRequest<WarenLagerPlatzWithMenge>, IPlaetzeWithSameMhdChargeServiceRequest
{
    public PlaetzeWithSameMhdChargeServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 10;
    }

    /// <summary>
    /// These are plain auto-properties, so changing them does not call ParameterChanged. An unset
    /// Mhd stays default(DateTime) and an unset Charge stays null, and both are passed to the
    /// service as they are.
    /// </summary>
    public int ArtikelId { get; set; }
    
    public DateTime Mhd { get; set; }

    public string Charge { get; set; }

    protected override Task<List<WarenLagerPlatzWithMenge>> FetchListAsync(int offset, int limit)
    {
        return GetService<ILagerPlatzService>().GetWarenLagerPlatzWithSameMhdChargeAsync
            (CancellationTokenSource.Token, ArtikelId, Mhd, Charge, offset, limit);
    }
}
