using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Einlagerung
{
    /// <inheritdoc cref="IGetWarenEingangsPlatzServiceRequest" />
    public class GetWarenEingangsPlatzServiceRequest : GetLagerPlatzWithMengeServiceRequest, IGetWarenEingangsPlatzServiceRequest
    {
        /// <inheritdoc />
        public GetWarenEingangsPlatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        protected override async Task<WarenLagerPlatzWithMenge> FetchObjectAsync()
            => await GetService<ILagerPlatzService>().GetWarenEingangsPlatzAsync(CancellationTokenSource.Token, Name);
    }
}
