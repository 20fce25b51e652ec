/*
 * Looks up one WarenLagerPlatz by Name through ILagerPlatzService and passes CheckActive along
 * with it. Derived requests replace the fetch but keep these inputs.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class LagerPlatzServiceRequest : ServiceObjectRequest<WarenLagerPlatz>, ILagerPlatzServiceRequest
    {
        /// <summary>
        /// Defaults to true, so callers who never set it pass true to FindLagerPlatzAsync.
        /// </summary>
        public bool CheckActive { get; set; } = true;

        public LagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string Name { get; set; }

        protected override async Task<WarenLagerPlatz> FetchObjectAsync()
        {
            return await GetService<ILagerPlatzService>().FindLagerPlatzAsync(CancellationTokenSource.Token, Name, CheckActive);
        }
    }
}
