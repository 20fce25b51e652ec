/*
 * Wraps the server's dashboard endpoints. Each method builds a relative URL under "dashboard/" and
 * awaits an inherited RestClientService helper: GetListAsync for list results and GetObjectAsync
 * for single results. The app model type is named first and the contract DTO type second. The
 * class has no fields, so the methods can be called in any order, and each passes the cancellation
 * token straight through.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.WMS.MobileApp.Data.Services;
    using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using CYLATRO.WMS.MobileApp.Model.Picklisten;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class DashboardService : RestClientService, IDashboardService
    {
        /// <summary>
        /// Hands the service provider to RestClientService; nothing else is stored here.
        /// </summary>
        public DashboardService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public async Task<List<CategoryData<PicklistenStatus>>> GetPicklistenAnzahlAsync(
            CancellationToken cancellationToken)
        {
            // Fixed path with no query parameters, so every call requests the same resource.
            var url = $"dashboard/pickliste";

            var ergebnis = await this.GetListAsync<CategoryData<PicklistenStatus>, MobileCategoryDataDto<MobilePicklistenStatus>>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<DatetimeDataList> GetPaketeAnzahlAsync(
            CancellationToken cancellationToken,
            int interval,
            TimeInterval steps)
        {
            // The enum is cast to int so the query carries its numeric value, not its name. For
            // example, interval 7 and a steps value of 2 give dashboard/paket?interval=7&steps=2.
            var url = $"dashboard/paket?interval={interval}&steps={(int)steps}";

            var ergebnis = await this.GetObjectAsync<DatetimeDataList, MobileDatetimeDataListDto>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<List<DatetimeDataPreview>> GetPaketeListAsync(
            CancellationToken cancellationToken,
            int interval,
            TimeInterval steps,
            int start,
            int length)
        {
            // Paged variant of the package query, with start and length appended unchanged. For
            // example, interval 7, steps 2, start 20 and length 10 give
            // dashboard/paketlist?interval=7&steps=2&start=20&length=10. Zero or negative numbers
            // go to the server as given.
            var url = $"dashboard/paketlist?interval={interval}&steps={(int)steps}&start={start}&length={length}";

            var ergebnis = await this.GetListAsync<DatetimeDataPreview, MobileDatetimeDataPreviewDto>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<List<CategoryData<BoxPlatzStatus>>> GetVersandboxenAnzahlAsync(
            CancellationToken cancellationToken)
        {
            var url = $"dashboard/boxplatz";

            // The DTO status type here is the one nested in MobileBoxPlatzAllInfoDto, while the
            // other category queries use standalone status DTOs.
            var ergebnis = await this.GetListAsync<CategoryData<BoxPlatzStatus>, MobileCategoryDataDto<MobileBoxPlatzAllInfoDto.BoxPlatzStatus>>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<List<CategoryData<KommissionierwagenStatus>>> GetPickwagenAnzahlAsync(
            CancellationToken cancellationToken)
        {
            var url = $"dashboard/kommissionierwagen";

            var ergebnis = await this.GetListAsync<CategoryData<KommissionierwagenStatus>, MobileCategoryDataDto<MobileKommissionierwagenStatus>>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<DatetimeDataList> GetInventurAnzahlAsync(
            CancellationToken cancellationToken)
        {
            // Takes no interval or steps, yet returns the same DatetimeDataList shape as the
            // interval-based counts.
            var url = $"dashboard/inventur";

            var ergebnis = await this.GetObjectAsync<DatetimeDataList, MobileDatetimeDataListDto>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<DatetimeDataList> GetAuftragAnzahlAsync(
            CancellationToken cancellationToken,
            int interval,
            TimeInterval steps)
        {
            // Same query layout as GetPaketeAnzahlAsync; only the path segment differs.
            var url = $"dashboard/auftrag?interval={interval}&steps={(int)steps}";

            var ergebnis = await this.GetObjectAsync<DatetimeDataList, MobileDatetimeDataListDto>(cancellationToken, url);
            return ergebnis;
        }

        public async Task<List<DatetimeDataPreview>> GetAuftragListAsync(
            CancellationToken cancellationToken,
            int interval,
            TimeInterval steps,
            int start,
            int length)
        {
            // Built like GetPaketeListAsync, so both paged lists return DatetimeDataPreview items.
            var url = $"dashboard/auftraglist?interval={interval}&steps={(int)steps}&start={start}&length={length}";

            var ergebnis = await this.GetListAsync<DatetimeDataPreview, MobileDatetimeDataPreviewDto>(cancellationToken, url);
            return ergebnis;
        }
    }
}
