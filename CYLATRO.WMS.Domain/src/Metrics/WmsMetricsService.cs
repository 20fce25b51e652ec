/*
 * Sets up, once per process, the counter for orders in the WMS delivery process. It takes the
 * telemetry service and the meter repository from the global container.
 */
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.Infrastructure.Ioc;
using System.Diagnostics.Metrics;
using System.Threading.Tasks;
using System;

namespace CYLATRO.WMS.Domain.Metrics;

public static class WmsMetricsService
{
    public static Counter<int> WmsDeliveryProcessCounter { get; private set; }
    private static bool _isInitialized;

    public static async Task InitializeAsync()
    {
        if (_isInitialized)
            return;

        var container = DiContainer.Instance;

        try
        {
            var telemetryService = container.GetInstance<ITelemetryService>();
            var meterFactory = container.GetInstance<IMeterRepository>();
            var meter = meterFactory.GetMeter("WMS");
            await telemetryService.InitializeAsync().ConfigureAwait(false);
            WmsDeliveryProcessCounter = meter.CreateCounter<int>("cylatro.wms.delivery_process.orders.count");
        }
        catch (Exception)
        {
        }
        finally
        {
            // Runs even when a step threw, so later calls return at once. In that case
            // WmsDeliveryProcessCounter stays null.
            _isInitialized = true;
        }
    }
}
