using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IFindBoxByName" />
    public class FindBoxByName : ServiceObjectRequest<BoxPlatz>, IFindBoxByName
    {
        /// <inheritdoc />
        public FindBoxByName(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public string BoxName { get; set; }

        /// <inheritdoc />
        public int BoxplatzKey { get; set; }

        /// <inheritdoc />
        protected override async Task<BoxPlatz> FetchObjectAsync()
            => await GetService<IBoxPlatzService>().FindBoxByNameAsync(CancellationTokenSource.Token, BoxName, BoxplatzKey);
    }
}
