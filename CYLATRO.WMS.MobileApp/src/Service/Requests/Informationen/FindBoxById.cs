using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IFindBoxById" />
    public class FindBoxById : ServiceObjectRequest<BoxPlatzAllInfo>, IFindBoxById
    {
        /// <inheritdoc />
        public FindBoxById(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int BoxId { get; set; }

        /// <inheritdoc />
        protected override async Task<BoxPlatzAllInfo> FetchObjectAsync()
            => await GetService<IBoxPlatzService>().FindBoxByIdAsync(CancellationTokenSource.Token, BoxId);
    }
}
