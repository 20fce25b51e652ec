using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using Xunit;
using IHttpRestClient = CYLATRO.WMS.MobileApp.Data.Providers.Server.IHttpRestClient;

namespace ClientLib.Tests
{
	public class RestClientAnswerTests
	{
		/// <summary>
		/// A live server answers a delete and an update with 204 No Content: no error, the calls give false and null.
		/// </summary>
		[Fact]
		public async Task NoContentAnswerIsNoError()
		{
			using var app = await FakeModeClient.StartAsync();
			app.GetServiceProvider().RegisterSingleton<IHttpClientFactory>(() => new NoContentServer());
			app.Get<ISettingsData>().CurrentMobileServer = new MobileServer { Name = "Live", Url = "http://localhost/" };
			var client = app.Get<IHttpRestClient>();

			Assert.False(await client.DeleteAsync(CancellationToken.None, "pickliste/1"));
			Assert.Null(await client.PutAsync(CancellationToken.None, "pickliste/1", new object(), Guid.NewGuid()));
		}

		/// <summary>A server that answers every request with 204 No Content.</summary>
		private sealed class NoContentServer : IHttpClientFactory, IHttpClient
		{
			public IHttpClient CreateHttpClient(HttpMessageHandler handler, Uri baseAddress, TimeSpan timeout) => this;

			public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken) =>
				Task.FromResult(new HttpResponseMessage(HttpStatusCode.NoContent));

			public void Dispose() { }
		}
	}
}
