/*
 * Base class for JSON REST calls to the mobile server. Subclasses build each request in
 * SendJsonRequestMessageAsync, and the public helpers read the status and body of its result.
 * SendRequestMessageAsync adds default headers and any cached If-None-Match ETag, then sends the
 * request over a new client and reads the body as text. It then lets the subclass inspect the
 * headers and maps the status code to either a return or an exception. The lazily built request
 * parameters and the ETag cache are shared state, and both are reset when settings report a new
 * current mobile server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Service;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    /// <summary>
    /// IDisposable only serves to detach from the settings event; the finalizer does the same if
    /// Dispose is never called.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class HttpRestClient : IHttpRestClient, IDisposable
    {
        private readonly ILogger _logger;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IHttpClientHandlerFactory _httpClientHandlerFactory;
        private readonly IHttpClientExceptionHandler _exceptionHandler;
        private readonly ILocalizationProvider _localizationProvider;
        private readonly ISettingsData _settingsData;
        private readonly IApplicationInfo _applicationInfo;
        /// <summary>
        /// Built lazily by GetRequestParams and set back to null on a server change, so the next
        /// request creates fresh parameters through the subclass.
        /// </summary>
        private RequestParams _requestParams;

        /// <summary>
        /// Maps a request URI string to the last ETag and body received for it with status 200;
        /// every access locks on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, EtagCacheEntry> _etagCache = new Dictionary<string, EtagCacheEntry>();

        protected HttpRestClient(IHttpClientFactory httpClientFactory,
            IHttpClientHandlerFactory httpClientHandlerFactory,
            IHttpClientExceptionHandler exceptionHandler,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider,
            ILogger logger,
            IApplicationInfo applicationInfo
        )
        {
            // A null argument throws before the event subscription at the end, so a failed
            // construction leaves nothing subscribed.
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            _httpClientHandlerFactory = httpClientHandlerFactory ?? throw new ArgumentNullException(nameof(httpClientHandlerFactory));
            _exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));

            // Settings keep a reference to this client through the handler until Dispose removes
            // it.
            _settingsData.OnCurrentMobileServerChanged += SettingsData_OnCurrentMobileServerChanged;
        }

        ~HttpRestClient()
        {
            // Runs only when Dispose was not called, because Dispose suppresses finalization.
            Dispose(false);
        }

        /// <summary>
        /// The public helpers call this with their HTTP method and arguments and then check
        /// StatusCode and Content of the result; reqParams, requestId and compress are passed
        /// through unchanged.
        /// </summary>
        public abstract Task<HttpStringResponse> SendJsonRequestMessageAsync(CancellationToken cancellationToken,
                                                                            string path,
                                                                            HttpMethod method,
                                                                            object body = null,
                                                                            RequestParams reqParams = null,
                                                                            Guid? requestId = null,
                                                                            bool compress = false);

        /// <summary>
        /// Sends one request and returns the response with its body as text, or throws. The steps
        /// run in order: pick the parameters, log, add headers, send, check headers, read the body,
        /// read header values and the ETag, then switch on the status. Exceptions from the status
        /// handlers and the subclass hooks reach the general catch, which reports them and rethrows
        /// them unchanged.
        /// </summary>
        public async Task<HttpStringResponse> SendRequestMessageAsync(CancellationToken cancellationToken,
                                                                      HttpRequestMessage requestMessage,
                                                                      RequestParams reqParams = null,
                                                                      string stringContent = null,
                                                                      Guid? requestId = null,
                                                                      IServerCertificateValidator certificateValidator = null)
        {
            // A new id for each call; it is sent as RequestLogId and used in the log lines, which
            // lets a request entry be matched to its response entry.
            var identifier = Guid.NewGuid();

            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Explicit parameters win over the cached ones. RequestUrl must be an absolute
                // URI, because the next line otherwise throws UriFormatException, which ends in
                // the general catch.
                var lastRequestParams = reqParams ?? GetRequestParams();
                var baseUri = new Uri(lastRequestParams.RequestUrl);

                LogRequestMessage(identifier, requestMessage, baseUri, lastRequestParams);

                AddDefaultHeadersToRequestMessage(requestMessage, baseUri, identifier, requestId);

                // Each request gets its own handler and client, disposed afterwards; a validator
                // passed in takes precedence over the one in the parameters.
                using (var client = CreateHttpClient(baseUri, certificateValidator ?? lastRequestParams.CertificateValidator))
                {
                    var responseMessage = await client.SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead, cancellationToken);

                    // The subclass can reject the response here by throwing, before the body is
                    // read.
                    CheckResponseHeaders(responseMessage.Headers);

                    var responseContent = await ReadStringContentFromMessageAsync(responseMessage);

                    // Checked a second time because the body read above takes no token.
                    cancellationToken.ThrowIfCancellationRequested();

                    LogResponseMessage(identifier, responseMessage);

                    // This receives the caller's reqParams, which is null when the cached
                    // parameters were used.
                    ReadValuesFromResponseMessageHeaders(responseMessage.Headers, reqParams);

                    // Runs before the switch, so a 200 response carrying an ETag is cached even if
                    // the subclass later throws; a 304 stores nothing.
                    ReadEtagFromResponseMessage(responseMessage, requestMessage, responseContent);

                    switch (responseMessage.StatusCode)
                    {
                        // Created counts as success only for POST. The success case below excludes
                        // Created, so a 201 to any other method reaches the default branch and
                        // throws.
                        case HttpStatusCode.Created when requestMessage.Method == HttpMethod.Post:
                            break;
                        // When a cache entry exists, a 304 becomes a 200 with the cached body, so
                        // the helpers never see NotModified.
                        case HttpStatusCode.NotModified:
                            HandleNotModifiedResponse(requestMessage, responseMessage, out responseContent);
                            break;
                        case HttpStatusCode.Forbidden:
                            HandleForbiddenResponse(responseMessage, responseContent);
                            break;
                        case HttpStatusCode.Unauthorized:
                            HandleUnauthorizedResponse(responseMessage, responseContent);
                            break;
                        case HttpStatusCode.NotFound:
                            HandleNotFoundResponse();
                            break;
                        case HttpStatusCode.InternalServerError:
                            HandleInternalServerErrorResponse();
                            break;
                        case HttpStatusCode.BadRequest:
                            HandleBadRequestResponse(responseMessage, responseContent);
                            break;
                        case HttpStatusCode.Conflict:
                            HandleConflictResponse(responseMessage, responseContent);
                            break;
                        case HttpStatusCode.OK:
                            break;
                        // Any other success status, such as NoContent, is no error either; GetAsync,
                        // PutAsync and the delete calls then give null or false.
                        case var _ when responseMessage.IsSuccessStatusCode && responseMessage.StatusCode != HttpStatusCode.Created:
                            break;
                        // For example, a 503 goes to HandleNonSuccessfulResponse, which by default
                        // throws a DataProviderException with StatusCode 503.
                        default:
                            HandleNonSuccessfulResponse(responseMessage.StatusCode, responseContent);
                            break;
                    }

                    // Reached only if no branch threw; Message keeps its status, except that a 304
                    // has been rewritten to 200.
                    return new HttpStringResponse { Message = responseMessage, Content = responseContent };
                }
            }
            catch (OperationCanceledException operationCanceledException)
            {
                // A cancellation that did not come from the caller's token, while that token is
                // still uncancelled, is treated as the client timeout set in CreateHttpClient.
                if (operationCanceledException.CancellationToken != cancellationToken &&
                    !cancellationToken.IsCancellationRequested)
                {
                    _logger.Log(operationCanceledException, $"Request {identifier} Timeout");
                    throw new ConnectionFailedException(_localizationProvider.Localize("no_connection_timeout"));
                }

                // Cancellation by the caller is rethrown as it is and skips the exception handler.
                throw;
            }
            catch (HttpRequestException httpRequestException)
            {
                _logger.Log(httpRequestException, $"Request {identifier}");
                // The text depends on the HResult; see GetMessageForHttpRequestException.
                throw new ConnectionFailedException(GetMessageForHttpRequestException(httpRequestException));
            }
            catch (Exception exception)
            {
                // Receives everything else, including the status exceptions from the switch,
                // together with the call's id; the original exception is then rethrown.
                _exceptionHandler.HandleException(exception, cancellationToken, identifier);
                throw;
            }
        }

        /// <summary>
        /// The null check covers an instance whose constructor threw before _settingsData was set,
        /// since the finalizer still runs for such an object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_settingsData != null)
            {
                _settingsData.OnCurrentMobileServerChanged -= SettingsData_OnCurrentMobileServerChanged;
            }
        }

        /// <summary>
        /// If an override returns without throwing, the 401 response goes back to the caller as a
        /// normal result.
        /// </summary>
        protected abstract void HandleUnauthorizedResponse(HttpResponseMessage responseMessage, string responseContent);

        protected abstract void HandleForbiddenResponse(HttpResponseMessage responseMessage, string responseContent);

        /// <summary>
        /// The default ignores the body and throws a generic localized message with no StatusCode.
        /// </summary>
        protected virtual void HandleBadRequestResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            throw new DataProviderException(_localizationProvider.Localize("RestClient_Error_BadRequest"));
        }

        /// <summary>
        /// By default a 409 is treated like any unexpected status and gives a DataProviderException
        /// with StatusCode Conflict.
        /// </summary>
        protected virtual void HandleConflictResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            HandleNonSuccessfulResponse(HttpStatusCode.Conflict, responseContent);
        }

        /// <summary>
        /// Used for statuses without a case and by the 304 and 409 paths; the status goes to
        /// Localize along with the key and is stored as StatusCode.
        /// </summary>
        protected virtual void HandleNonSuccessfulResponse(HttpStatusCode statusCode, string responseContent)
        {
            throw new DataProviderException(_localizationProvider.Localize("RestClient_Error_Status", statusCode), statusCode);
        }

        /// <summary>
        /// Überschreibbare Methode, um an den Server gesendete URL-Daten im Log zu verschleiern.
        /// </summary>
        /// <param name="path">Request-URL</param>
        /// <param name="requestParams">Parameter des Requests</param>
        protected virtual string ObscureRequestQueryPathForLogging(string path, RequestParams requestParams)
        {
            // LogRequestMessage passes only the AbsolutePath of the combined URI, so the query
            // string never reaches this method.
            return path;
        }

        /// <summary>
        /// Called after the body has been read; reqParams may be null.
        /// </summary>
        protected abstract void ReadValuesFromResponseMessageHeaders(HttpResponseHeaders headers, RequestParams reqParams);

        protected abstract void CheckResponseHeaders(HttpResponseHeaders headers);

        protected abstract RequestParams CreateRequestParams();

        /// <summary>
        /// The value is in milliseconds; CreateHttpClient turns it into the client timeout, so
        /// 30000 becomes 30 seconds.
        /// </summary>
        protected abstract int GetConnectionTimeout();

        /// <summary>
        /// Returns the cached parameters, creating them on first use or after a server change has
        /// cleared them.
        /// </summary>
        private RequestParams GetRequestParams()
        {
            if (_requestParams == null)
            {
                _requestParams = CreateRequestParams();
            }

            return _requestParams;
        }

        private void LogRequestMessage(Guid identifier, HttpRequestMessage requestMessage, Uri baseUri, RequestParams requestParams)
        {
            // A relative RequestUri is resolved against the base URL; an absolute one replaces the
            // base.
            var targetUri = new Uri(baseUri, requestMessage.RequestUri);
            var pathForLog = ObscureRequestQueryPathForLogging(targetUri.AbsolutePath, requestParams);

            _logger.Log($"Request {identifier} {pathForLog} {requestMessage.Method}");
        }

        private void LogResponseMessage(Guid identifier, HttpResponseMessage responseMessage)
        {
            _logger.Log($"Response {identifier} {responseMessage.StatusCode}");
        }

        /// <summary>
        /// A new server invalidates the cached parameters, which hold its URL, and every ETag the
        /// previous server issued.
        /// </summary>
        private void SettingsData_OnCurrentMobileServerChanged()
        {
            _requestParams = null;

            ClearEtagCache();
        }

        private void ClearEtagCache()
        {
            lock (_etagCache)
            {
                _etagCache.Clear();
            }
        }

        /// <summary>
        /// ClientVersion is left out when the version is null, and ClientRequestId is added only
        /// when requestId has a value.
        /// </summary>
        private void AddDefaultHeadersToRequestMessage(HttpRequestMessage httpRequestMessage, Uri baseUri, Guid identifier, Guid? requestId = null)
        {
            var headers = httpRequestMessage.Headers;

            headers.Add("Cache-Control", "no-cache");
            headers.Add("Accept", "application/json; charset=utf-8");

            var clientVersion = _applicationInfo.GetTechnicalVersion();
            if (clientVersion != null)
            {
                headers.Add("ClientVersion", clientVersion);
            }

            headers.Add("RequestLogId", identifier.ToString());
            if (requestId != null)
            {
                headers.Add("ClientRequestId", requestId.ToString());
            }

            AddEtagHeaderToRequestMessage(httpRequestMessage, baseUri);
        }

        /// <summary>
        /// Errors are only logged, so the request then goes out without If-None-Match instead of
        /// failing.
        /// </summary>
        private void AddEtagHeaderToRequestMessage(HttpRequestMessage httpRequestMessage, Uri baseUri)
        {
            try
            {
                lock (_etagCache)
                {
                    // The key is the base URL combined with the request URI.
                    string requestKey = new Uri(baseUri, httpRequestMessage.RequestUri).ToString();

                    _etagCache.TryGetValue(requestKey, out EtagCacheEntry etagCacheEntry);

                    string etag = etagCacheEntry?.Etag;

                    // A blank stored ETag adds no header. A value that EntityTagHeaderValue
                    // rejects, such as an unquoted tag, throws and is only logged.
                    if (!string.IsNullOrWhiteSpace(etag))
                    {
                        var headers = httpRequestMessage.Headers;

                        // Any If-None-Match already on the request is replaced by the cached tag.
                        headers.IfNoneMatch.Clear();
                        headers.IfNoneMatch.Add(new EntityTagHeaderValue(etag));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Log(ex, nameof(AddEtagHeaderToRequestMessage));
            }
        }

        private IHttpClient CreateHttpClient(Uri baseUri, IServerCertificateValidator certificateValidator)
        {
            var httpClientHandler = _httpClientHandlerFactory.CreateHttpClientHandler(certificateValidator);

            // Automatic gzip and deflate decompression is turned on only when the factory returns
            // an HttpClientHandler; other handler types are used as they are.
            if (httpClientHandler is HttpClientHandler httpClientHandlerNative)
            {
                httpClientHandlerNative.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            }

            return _httpClientFactory.CreateHttpClient(httpClientHandler, baseUri, TimeSpan.FromMilliseconds(GetConnectionTimeout()));
        }

        /// <summary>
        /// Returns null when there is no content or the read fails, so to the status handlers an
        /// unreadable body looks the same as a missing one.
        /// </summary>
        private async Task<string> ReadStringContentFromMessageAsync(HttpResponseMessage responseMessage)
        {
            string content = null;

            if (responseMessage.Content != null)
            {
                try
                {
                    content = await responseMessage.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    // do nothing
                }
            }

            return content;
        }

        /// <summary>
        /// Caches only 200 responses that carry an ETag. It stores the first header value together
        /// with the body, so a later 304 can replay that body. A newer 200 overwrites the entry,
        /// and errors are logged without being thrown.
        /// </summary>
        private void ReadEtagFromResponseMessage(HttpResponseMessage responseMessage, HttpRequestMessage requestMessage, string responseContent)
        {
            try
            {
                if (responseMessage.StatusCode == HttpStatusCode.OK &&
                    responseMessage.Headers.TryGetValues("ETag", out IEnumerable<string> headerValues))
                {
                    // HandleNotModifiedResponse builds its lookup key the same way, from
                    // RequestUri.ToString().
                    string requestKey = requestMessage.RequestUri.ToString();
                    string receivedEtag = headerValues.First();

                    var etagCacheEntry = new EtagCacheEntry
                    {
                        Etag = receivedEtag,
                        ResponseContent = responseContent
                    };

                    lock (_etagCache)
                    {
                        _etagCache[requestKey] = etagCacheEntry;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Log(ex, nameof(ReadEtagFromResponseMessage));
            }
        }

        /// <summary>
        /// Replays the cached body for a 304 and rewrites the status to OK, the status the helpers
        /// check for. With no entry or on any error it calls HandleNonSuccessfulResponse with
        /// NotModified, and in the base class that throws a DataProviderException.
        /// </summary>
        private void HandleNotModifiedResponse(HttpRequestMessage requestMessage, HttpResponseMessage responseMessage, out string responseContent)
        {
            // Set at the start so the early return also leaves the out value assigned.
            responseContent = null;

            try
            {
                EtagCacheEntry etagCacheEntry = null;

                lock (_etagCache)
                {
                    string requestKey = requestMessage.RequestUri.ToString();
                    _etagCache.TryGetValue(requestKey, out etagCacheEntry);
                }

                if (etagCacheEntry == null)
                {
                    HandleNonSuccessfulResponse(HttpStatusCode.NotModified, null);
                    return;
                }

                responseContent = etagCacheEntry.ResponseContent;

                // The caller's response object now reports OK.
                responseMessage.StatusCode = HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                _logger.Log(ex, nameof(HandleNotModifiedResponse));

                HandleNonSuccessfulResponse(HttpStatusCode.NotModified, null);
            }
        }

        private void HandleNotFoundResponse()
        {
            throw new NotFoundException(_localizationProvider.Localize("RestClient_Error_NotFound"));
        }

        private void HandleInternalServerErrorResponse()
        {
            throw new DataProviderException(_localizationProvider.Localize("RestClient_Error_InternalServerError"));
        }

        /// <summary>
        /// One specific HResult selects the certificate message key; every other value gets the
        /// general no-connection text.
        /// </summary>
        private string GetMessageForHttpRequestException(HttpRequestException exception)
        {
            if (exception.HResult == -2147012851)
            {
                return _localizationProvider.Localize("no_connection_cert");
            }

            return _localizationProvider.Localize("no_connection");
        }

        /// <summary>
        /// SuppressFinalize keeps the finalizer from running the same unsubscription again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the body only for 200, which includes a 304 served from the ETag cache; other
        /// success codes such as 204 give null.
        /// </summary>
        public async Task<string> GetAsync(CancellationToken cancellationToken, string url, Guid? requestId = null, RequestParams reqParams = null)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, url, HttpMethod.Get, requestId: requestId, reqParams: reqParams);

            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Both 200 and 201 return the body; every other status gives null.
        /// </summary>
        public async Task<string> PostAsync(CancellationToken cancellationToken, string url, object body, Guid requestId, bool compress = false)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, url, HttpMethod.Post, body, requestId: requestId, compress: compress);

            if (response?.Message?.StatusCode == HttpStatusCode.OK || response?.Message?.StatusCode == HttpStatusCode.Created)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Only 200 returns the body, so a 204 gives null.
        /// </summary>
        public async Task<string> PutAsync(CancellationToken cancellationToken,
                                           string url,
                                           object body,
                                           Guid requestId,
                                           bool compress = false,
                                           RequestParams reqParams = null)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, url, HttpMethod.Put, body, reqParams, requestId, compress);

            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// True only for 200; a 204 No Content gives false.
        /// </summary>
        public async Task<bool> DeleteAsync(CancellationToken cancellationToken, string url, Guid? requestId = null)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, url, HttpMethod.Delete, requestId: requestId);

            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same request as DeleteAsync, but it returns the body of a 200 instead of a bool.
        /// </summary>
        public async Task<string> DeleteRetournsResponseContentAsync(CancellationToken cancellationToken, string url, Guid? requestId = null)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, url, HttpMethod.Delete, requestId: requestId);

            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Drops all ETags, so the next requests go out without If-None-Match.
        /// </summary>
        public void ClearCache()
        {
            ClearEtagCache();
        }
    }

    /// <summary>
    /// Result of SendRequestMessageAsync: the response, whose status may have been rewritten from
    /// 304 to 200, and the body text, which is null when none could be read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HttpStringResponse
    {
        public HttpResponseMessage Message { get; set; }

        public string Content { get; set; }
    }

    /// <summary>
    /// RequestUrl is the base URL that request URIs are resolved against and must be absolute;
    /// CertificateValidator applies unless SendRequestMessageAsync receives its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RequestParams
    {
        public string RequestUrl { get; set; } = string.Empty;

        public IServerCertificateValidator CertificateValidator { get; set; }
    }
}
