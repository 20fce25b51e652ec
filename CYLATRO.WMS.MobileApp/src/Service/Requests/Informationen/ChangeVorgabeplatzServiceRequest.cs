using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IChangeVorgabeplatzServiceRequest" />
    public class ChangeVorgabeplatzServiceRequest : ServiceObjectRequest<Vorgabe>, IChangeVorgabeplatzServiceRequest
    {
        /// <inheritdoc />
        public ChangeVorgabeplatzServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public Vorgabe Vorgabe { get; private set; }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task<Vorgabe> FetchObjectAsync()
            => await GetService<IVorgabeplatzService>().ChangeVorgabeplatzAsync(CancellationTokenSource.Token, ArtikelId, Vorgabe, RequestId);

        /// <inheritdoc />
        public void SetVorgabe(WarenLagerBereich warenLagerBereich)
            => Vorgabe = new Vorgabe { ArtikelKey = ArtikelId, LagerBereich = warenLagerBereich };

        /// <inheritdoc />
        public void SetVorgabe(string lagerPlatzName)
            => Vorgabe = new Vorgabe {  ArtikelKey = ArtikelId, LagerPlatzName = lagerPlatzName };


    }
}
