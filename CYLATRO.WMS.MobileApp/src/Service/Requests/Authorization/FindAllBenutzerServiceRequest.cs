/*
 * Loads every Benutzer the user service returns as one list for the generic list-request base
 * class.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public class FindAllBenutzerServiceRequest : ServiceListRequest<Benutzer>, IFindAllBenutzerServiceRequest
    {
        public FindAllBenutzerServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// offset and limit are not forwarded, so each fetch returns the whole list from
        /// FindAllBenutzerAsync whatever paging values arrive.
        /// </summary>
        protected override async Task<List<Benutzer>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IUserService>().FindAllBenutzerAsync(CancellationTokenSource.Token);
        }
    }
}
