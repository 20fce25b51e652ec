/*
 * Checks a server address by passing Url to IMobileServerService.TestUrlAsync and returns the
 * MobileServer it produces. Url must be set before the request runs, and the request's token lets
 * the test be cancelled.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
	public class TestIpServiceRequest: ServiceObjectRequest<MobileServer>, ITestIpServiceRequest
	{
		#region Ctor

		public TestIpServiceRequest(IServiceProvider serviceProvider): base(serviceProvider)
		{
		}

		#endregion


		#region Properties

		public string Url { get; set; }

		#endregion


		protected override async Task<MobileServer> FetchObjectAsync()
		{
			return await GetService<IMobileServerService>().TestUrlAsync(CancellationTokenSource.Token, Url);
		}
	}
}
