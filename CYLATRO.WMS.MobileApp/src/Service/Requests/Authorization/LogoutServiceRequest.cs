/*
 * Logs the current user out through IUserService and returns its boolean result. The request's
 * cancellation token is passed to that call, so the logout can be cancelled with the request.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
	public class LogoutServiceRequest: ServiceObjectRequest<bool>, ILogoutServiceRequest
	{
		#region Ctor

		public LogoutServiceRequest(IServiceProvider serviceProvider): base(serviceProvider)
		{
		}

		#endregion

		protected override async Task<bool> FetchObjectAsync()
		{
			return await GetService<IUserService>().LogoutAsync(CancellationTokenSource.Token);
		}
	}
}
