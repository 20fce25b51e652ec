using System.Data;
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using Xunit;

namespace CYLATRO.MobileApp.Shared.Core.Tests;

public class KeyIdentityTests
{
	[Fact]
	public void StoredKeysCompareByValue()
	{
		var a = new WarenLagerPlatzKey(7);
		var b = new WarenLagerPlatzKey(7);

		Assert.True(a == b);
		Assert.Equal(a.GetHashCode(), b.GetHashCode());
		Assert.False(a == new WarenLagerPlatzKey(8));
		Assert.False(a.Equals(new ArtikelKey(7)));
	}

	[Fact]
	public void KeyNotYetStoredNeverEqualsAnotherOne()
	{
		var a = new ArtikelKey(-1);

		Assert.False(a == new ArtikelKey(-1));
		Assert.True(a == a);
		Assert.True(a.IsNullOrNew());
		Assert.True(((ArtikelKey)null).IsNullOrNew());
		Assert.False(new ArtikelKey(0).IsNullOrNew());
	}

	[Fact]
	public void EqualityOperatorHandlesNull()
	{
		ArtikelKey none = null;

		Assert.True(none == null);
		Assert.False(new ArtikelKey(1) == null);
		Assert.False(none == new ArtikelKey(1));
	}

	[Fact]
	public void KeyTableTakesItsColumnsFromTheKeyType()
	{
		var table = new[] { 7, 8 }.Select(k => new ArtikelKey(k)).KeyPropertiesToDataTable();

		Assert.Equal("kArtikel", Assert.Single(table.Columns.Cast<DataColumn>()).ColumnName);
		Assert.Equal(8, table.Rows[1]["kArtikel"]);
		Assert.Single(new List<IIdentityKey<ArtikelKey>>().KeyPropertiesToDataTable().Columns);
	}

	[Fact]
	public async Task NoContentAnswerIsNoError()
	{
		using var client = new NoContentClient();

		Assert.False(await client.DeleteAsync(CancellationToken.None, "pickliste/1"));
		Assert.Null(await client.PutAsync(CancellationToken.None, "pickliste/1", new object(), Guid.NewGuid()));
	}

	/// <summary>A REST client whose server answers every request with 204 No Content.</summary>
	private sealed class NoContentClient() : HttpRestClient(new NoContentServer(), Nothing<IHttpClientHandlerFactory>(),
		Nothing<IHttpClientExceptionHandler>(), Nothing<ISettingsData>(), Nothing<ILocalizationProvider>(), Nothing<ILogger>(), Nothing<IApplicationInfo>())
	{
		public override Task<HttpStringResponse> SendJsonRequestMessageAsync(CancellationToken cancellationToken, string path, HttpMethod method, object body = null,
			RequestParams reqParams = null, Guid? requestId = null, bool compress = false) =>
			SendRequestMessageAsync(cancellationToken, new HttpRequestMessage(method, path), reqParams);

		protected override RequestParams CreateRequestParams() => new() { RequestUrl = "http://localhost/" };
		protected override int GetConnectionTimeout() => 1000;
		protected override void HandleUnauthorizedResponse(HttpResponseMessage responseMessage, string responseContent) { }
		protected override void HandleForbiddenResponse(HttpResponseMessage responseMessage, string responseContent) { }
		protected override void ReadValuesFromResponseMessageHeaders(HttpResponseHeaders headers, RequestParams reqParams) { }
		protected override void CheckResponseHeaders(HttpResponseHeaders headers) { }
	}

	private sealed class NoContentServer : IHttpClientFactory, IHttpClient
	{
		public IHttpClient CreateHttpClient(HttpMessageHandler handler, Uri baseAddress, TimeSpan timeout) => this;

		public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken) =>
			Task.FromResult(new HttpResponseMessage(HttpStatusCode.NoContent));

		public void Dispose() { }
	}

	private static T Nothing<T>() where T : class => DispatchProxy.Create<T, NothingProxy>();

	/// <summary>A part with no effect here (log, settings, texts): every call does nothing.</summary>
	public class NothingProxy : DispatchProxy
	{
		protected override object Invoke(MethodInfo targetMethod, object[] args) =>
			targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
	}
}
