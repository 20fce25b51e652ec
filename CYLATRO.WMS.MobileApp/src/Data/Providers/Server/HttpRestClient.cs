/*
 * Builds HTTP requests for the currently configured mobile server and hands them to the base
 * class's SendRequestMessageAsync for sending. JSON requests get a bearer token, the client
 * language and an optional AutoStore port header, and their bodies are serialized to JSON,
 * gzip-labelled when compression is asked for. Login, logout, the authorization check, the
 * connection test and the certificate lookup are thin wrappers around that path, and the login,
 * logout and unauthorized paths write or clear the token stored in ISettingsData. Overridden hooks
 * supply request parameters from the current server, a timeout, header checks and handlers for
 * bad-request, unauthorized and forbidden responses, which raise localized exceptions. A token
 * returned in a NewToken header replaces the stored one, so later requests pick it up from the
 * settings.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Service;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Transactions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using System.Threading;
using System.Text;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// The <see cref="HttpRestClient"/> is a wrapper for an <see cref="HttpClient"/> to communicate with a single server
    /// using REST.
    /// </summary>
    public class HttpRestClient : CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.HttpRestClient, IHttpRestClient
    {
        private readonly IAutoStoreState _autoStoreState;
        private readonly ILocalizationProvider _localizationProvider;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the current mobile server, whose token, URL, version and certificate data are read
        /// and written throughout this class.
        /// </summary>
        private readonly ISettingsData _settingsData;
        private readonly IApplicationInfo _applicationInfo;

        public HttpRestClient(IHttpClientFactory httpClientFactory,
            IHttpClientHandlerFactory httpClientHandlerFactory,
            IHttpClientExceptionHandler exceptionHandler,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider,
            ILogger logger,
            IApplicationInfo applicationInfo,
            IAutoStoreState autoStoreState)
            : base(httpClientFactory, httpClientHandlerFactory, exceptionHandler, settingsData, localizationProvider, logger, applicationInfo)
        {
            _settingsData = settingsData;
            _localizationProvider = localizationProvider;
            _logger = logger;
            _applicationInfo = applicationInfo;
            // Only autoStoreState is null-checked here; the other dependencies are stored as given
            // and also passed to the base constructor.
            _autoStoreState = autoStoreState ?? throw new ArgumentNullException(nameof(autoStoreState));
        }

        #region Public Methods

        /// <summary>
        /// Sends a HTTP-Request message with a given body.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        /// <param name="path">relative path to the target</param>
        /// <param name="method">HTTP-method</param>
        /// <param name="body">delivered body object</param>
        /// <param name="reqParams">params to process the request</param>
        /// <param name="requestId">requestId to track / debug the request</param>
        /// <param name="compress">should the content be compressed before delivered?</param>
        /// <returns>response of the server.</returns>
        public override async Task<HttpStringResponse> SendJsonRequestMessageAsync(CancellationToken cancellationToken, string path, HttpMethod method, object body = null, RequestParams reqParams = null, Guid? requestId = null, bool compress = false)
        {
            // Cancellation is checked before the message is built and again after serialization,
            // so a cancel requested meanwhile stops the request before it is sent.
            cancellationToken.ThrowIfCancellationRequested();

            var message = new HttpRequestMessage(method, path);

            // Both headers are added only when a token is stored, so a request without a token
            // also carries no ClientLanguage header.
            if (!string.IsNullOrEmpty(_settingsData.CurrentMobileServer?.Token))
            {
                message.Headers.Add("Authorization", "bearer " + _settingsData.CurrentMobileServer?.Token);
                // Uses the two-letter code of the current culture; for example, a de-DE culture
                // sends "de".
                message.Headers.Add("ClientLanguage", CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
            }

            if (_autoStoreState.HasPortId)
            {
                // The port id is sent in its string form only when the state reports that one is
                // set.
                message.Headers.Add("AutoStorePortId", $"{_autoStoreState.PortId}");
            }

            // Stays null when there is no body; it is passed on to the base send together with the
            // message.
            string serializedObject = null;
            if (body != null)
            {
                serializedObject = JsonConvert.SerializeObject(body);

                if (serializedObject == null || string.IsNullOrEmpty(serializedObject))
                {
                    throw new InvalidOperationException("HttpRestClient.SendJsonRequestMessageAsync: serializedObject is null or empty");
                }

                if (compress)
                {
                    // The compressed JSON is sent as raw bytes labelled application/json with
                    // Content-Encoding gzip, so the receiver must decompress it before parsing.
                    var httpContent = new ByteArrayContent(CompressService.Compress(serializedObject));
                    MediaTypeHeaderValue contentType = new MediaTypeHeaderValue("application/json");
                    httpContent.Headers.ContentType = contentType;
                    httpContent.Headers.ContentEncoding.Add("gzip");
                    message.Content = httpContent;
                }
                else
                {
                    // Uncompressed bodies are sent as UTF-8 JSON text.
                    message.Content = new StringContent(serializedObject, Encoding.UTF8, "application/json");
                }
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Sending, response handling and the override hooks below are left to the base class.
            return await SendRequestMessageAsync(cancellationToken, message, reqParams, serializedObject, requestId);
        }

        protected override int GetConnectionTimeout()
        {
            // Read from settings on every call rather than cached, so a changed setting is seen by
            // the next caller.
            return _settingsData.ConnectionTimeout;
        }

        /// <summary>
        /// Tests an IP-address to communicate with the web server.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        /// <param name="ipAddress">address of the server</param>
        /// <returns>found MobileServer or null</returns>
        public async Task<MobileServer> TestIpAsync(CancellationToken cancellationToken, string ipAddress)
        {
            var reqParams = new CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.RequestParams { RequestUrl = CompleteRequestUrl(ipAddress) };

            var response = await SendJsonRequestMessageAsync(cancellationToken, "connection", HttpMethod.Get, reqParams: reqParams);
            // A missing response or any status other than 200 returns null instead of a server.
            if (response?.Message?.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            // The result carries the normalized URL and the first ServerVersion header value, if
            // one is present; otherwise Version is left unset.
            var server = new MobileServer { Url = reqParams.RequestUrl };
            if (response.Message.Headers.TryGetValues("ServerVersion", out IEnumerable<string> values))
            {
                server.Version = values.FirstOrDefault();
            }

            return server;
        }

        /// <summary>
        /// Ask the server to send back the certificate information.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        /// <param name="ipAddress">target ip</param>
        /// <param name="authCodePrefix">auth code use to authenticate the request</param>
        /// <returns>the deserialized string representing a <see cref="MobileServerCertificateInfo"/></returns>
        public async Task<string> GetCertificateInfoAsync(CancellationToken cancellationToken, string ipAddress, string authCodePrefix)
        {
            // Unlike CreateRequestParams, this uses a URL built from ipAddress and an
            // AllServerCertificateValidator, not the current server's stored thumbprint and serial
            // number.
            var reqParams = new CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.RequestParams
            {
                RequestUrl = CompleteRequestUrl(ipAddress),
                CertificateValidator = new AllServerCertificateValidator()
            };

            // authCodePrefix is concatenated into the query string unchanged.
            var path = "certificate?authcodeprefix=" + authCodePrefix;

            var message = new HttpRequestMessage(HttpMethod.Get, path);
            // Goes straight to the base send, so no Authorization, ClientLanguage or
            // AutoStorePortId headers are added, and the content is returned with no status check
            // here.
            var response = await SendRequestMessageAsync(cancellationToken, message, reqParams);
            return response.Content;
        }

        /// <summary>
        /// Ask the server if the current MobileServer is authorized.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        /// <returns>session info</returns>
        public async Task<string> AuthorizedAsync(CancellationToken cancellationToken)
        {
            // A missing token is only logged; the request still goes out, without an Authorization
            // header.
            if (string.IsNullOrEmpty(_settingsData.CurrentMobileServer?.Token))
            {
                _logger.Log("Authorized-Request without token");
            }

            var response = await SendJsonRequestMessageAsync(cancellationToken, "authorized", HttpMethod.Get);

            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                // On 200 the ServerVersion header is stored in settings before the session content
                // is returned; any other status returns null.
                ReadServerVersionFromResponseMessageHeaders(response?.Message?.Headers);
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Send the Logout-Request to the REST-server.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        public async Task<bool> LogoutAsync(CancellationToken cancellationToken)
        {
            var response = await SendJsonRequestMessageAsync(cancellationToken, "logout", HttpMethod.Get);
            if (response?.Message?.StatusCode == HttpStatusCode.OK)
            {
                _logger.Log("HttpRestClient.LogoutAsync SetCurrentMobileServerToken(null)");
                // The stored token is cleared only after the server confirms the logout with 200;
                // otherwise it is kept and false is returned.
                _settingsData.SetCurrentMobileServerToken(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Send a login Request to an REST-server.
        /// </summary>
        /// <param name="cancellationToken">token of the <see cref="CancellationTokenSource"/></param>
        /// <param name="loginName">login name</param>
        /// <param name="password">password</param>
        /// <returns>session info</returns>
        public async Task<string> LoginAsync(CancellationToken cancellationToken, string loginName, string password)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Sent through the base send directly, so the bearer, language and port headers are
            // not added; the credentials and device details go as form fields to the token
            // endpoint.
            var message = new HttpRequestMessage(HttpMethod.Post, "token");
            message.Headers.Add("ContentType", "x-form-urlencoded");

            message.Content = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", loginName),
                new KeyValuePair<string, string>("password", password),

                new KeyValuePair<string, string>("appversion", _applicationInfo.GetTechnicalVersion()),
                new KeyValuePair<string, string>("platform", _applicationInfo.GetPlatform()),
                new KeyValuePair<string, string>("osversion", _applicationInfo.GetOsVersion()),
                new KeyValuePair<string, string>("deviceinfo", _applicationInfo.GetDeviceInfo()),
                new KeyValuePair<string, string>("devicename", _applicationInfo.GetDeviceName()),
                new KeyValuePair<string, string>("macAdress", _applicationInfo.GetDeviceIdentifier())
            });

            var response = await SendRequestMessageAsync(cancellationToken, message);

            // Checked again after the round trip, so a cancel that arrives during it discards the
            // response before any token is stored.
            cancellationToken.ThrowIfCancellationRequested();

            // Only a 200 response leads to the token being stored; any other status returns null.
            if (response.Message.StatusCode == HttpStatusCode.OK)
            {
                return HandleSuccessfulLoginResponse(loginName, response);
            }

            return null;
        }

        /// <summary>
        /// Builds the default parameters from the current server. It throws a localized
        /// ConnectionFailedException when no server is set or its URL is empty, normalizes the URL,
        /// and attaches a validator pinned to the stored thumbprint and serial number when the
        /// server has certificate info.
        /// </summary>
        protected override CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.RequestParams CreateRequestParams()
        {
            var currentServer = _settingsData.CurrentMobileServer;
            if (currentServer == null)
            {
                throw new ConnectionFailedException(_localizationProvider.Localize("no_current_server"));
            }

            var url = currentServer.Url;
            if (string.IsNullOrEmpty(url))
            {
                throw new ConnectionFailedException(_localizationProvider.Localize("url_not_nullable"));
            }

            var reqParams = new CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.RequestParams
            {
                RequestUrl = CompleteRequestUrl(url)
            };

            if (currentServer.HasCertificateInfo())
            {
                reqParams.CertificateValidator = new MobileServerCertificateValidator(currentServer.CertificateThumbprint, currentServer.CertificateSerialNumber);
            }

            return reqParams;
        }

        /// <summary>
        /// Hook that rejects responses whose Server header marks an older server type; see
        /// CheckForOldMobileServer.
        /// </summary>
        protected override void CheckResponseHeaders(HttpResponseHeaders headers)
        {
            CheckForOldMobileServer(headers);
        }

        /// <summary>
        /// Hook that picks up a replacement token from the NewToken header; reqParams is not used.
        /// </summary>
        protected override void ReadValuesFromResponseMessageHeaders(HttpResponseHeaders headers, CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.RequestParams reqParams)
        {
            ReadNewTokenFromResponseMessageHeaders(headers);
        }

        protected override void HandleForbiddenResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            // A body that deserializes to null throws a plain "Forbidden" exception. Otherwise the
            // message is the server text for dto.Index, localized with Description as the
            // fallback, and Content and Index are copied onto the exception.
            var dto = JsonConvert.DeserializeObject<MobileForbiddenContentDto>(responseContent);
            if (dto == null)
            {
                throw new ForbiddenContentException("Forbidden");
            }
            var forbiddenIndex = dto.Index;
            throw new ForbiddenContentException(_localizationProvider.LocalizeServerWithDefault(forbiddenIndex, dto.Description))
            {
                Content = dto.Content,
                Index = dto.Index
            };
        }

        protected override void HandleUnauthorizedResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            _logger.Log("HttpRestClient.HandleUnauthorizedResponse SetCurrentMobileServerToken(null)");
            // The stored token is cleared before throwing, so later requests go out without
            // Authorization until the next login.
            _settingsData.SetCurrentMobileServerToken(null);
            throw new UnauthorizedException();
        }

        /// <summary>
        /// Checks the ErrorMessage header first and then the body, and falls back to the base
        /// handling only when neither helper threw.
        /// </summary>
        protected override void HandleBadRequestResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            var errorMessage = GetResponseHeaderValue(responseMessage, "ErrorMessage");

            if (responseMessage.Headers.TryGetValues("ServerVersion", out var serverVersion))
            {
                // ServerVersion is stored first, so it is saved even when one of the helpers below
                // throws.
                _settingsData.SetCurrentMobileServerVersion(serverVersion.FirstOrDefault());
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // This always throws, so the body is parsed only when no ErrorMessage header is
                // present.
                HandleBadRequestResponseWithHeader(responseMessage, errorMessage);
            }

            if (!string.IsNullOrEmpty(responseContent))
            {
                // Returns normally when no message could be built, which lets the base handling
                // run.
                HandleBadRequestResponseWithContent(responseMessage, responseContent);
            }

            //throwing original exception
            base.HandleBadRequestResponse(responseMessage, responseContent);
        }

        #endregion

        #region Private Methods

        private string CompleteRequestUrl(string value)
        {
            var requestUrl = value;
            if (!requestUrl.StartsWith("http://") && !requestUrl.StartsWith("https://"))
            {
                requestUrl = "http://" + requestUrl;
            }

            if (!requestUrl.EndsWith("/"))
            {
                requestUrl = requestUrl + "/";
            }

            return requestUrl;
        }

        private void HandleBadRequestResponseWithContent(HttpResponseMessage responseMessage, string responseContent)
        {
            string msg = null;

            // Any exception from parsing or localizing is logged and swallowed, which leaves msg
            // null, so this method then returns without throwing.
            try
            {
                var details = JsonConvert.DeserializeObject<BadAuthRequestResponseContent>(responseContent);

                var errorTag = details?.Error;
                var errorArguments = GetResponseHeaderValues(responseMessage, "ErrorArguments");
                // Localizes the server's error tag with the arguments from the ErrorArguments
                // header, using ErrorDescription as the fallback text.
                msg = _localizationProvider.LocalizeServerWithDefault(errorTag, details?.ErrorDescription, errorArguments);
            }
            catch (Exception ex)
            {
                _logger.Log(ex, "Error parsing BadRequest response");
            }

            if (!string.IsNullOrEmpty(msg))
            {
                throw new DataProviderException(msg);
            }
        }

        /// <summary>
        /// Always throws; the ErrorId header value, which may be null, serves as the localization
        /// key and is copied onto the exception.
        /// </summary>
        private void HandleBadRequestResponseWithHeader(HttpResponseMessage responseMessage, string errorMessage)
        {
            var errorId = GetResponseHeaderValue(responseMessage, "ErrorId");
            var errorArguments = GetResponseHeaderValues(responseMessage, "ErrorArguments");
            throw new DataProviderException(_localizationProvider.LocalizeServerWithDefault(errorId, errorMessage, errorArguments))
            {
                ErrorId = errorId
            };
        }

        /// <summary>
        /// Flattens every value of the header by splitting on commas and trimming; for example, the
        /// values "a, b" and "c" give ["a","b","c"]. A missing header gives an empty array.
        /// </summary>
        private string[] GetResponseHeaderValues(HttpResponseMessage responseMessage, string key)
        {
            IEnumerable<string> values = null;
            if (responseMessage.Headers?.TryGetValues(key, out values) == false || values == null)
            {
                return new string[0];
            }

            return values.SelectMany(v => v.Split(',').Select(i => i.Trim())).ToArray();
        }

        /// <summary>
        /// Returns the first value of the header, or null when the header is absent.
        /// </summary>
        private string GetResponseHeaderValue(HttpResponseMessage responseMessage, string key)
        {
            IEnumerable<string> values = null;
            if (responseMessage.Headers?.TryGetValues(key, out values) == false || values == null)
            {
                return null;
            }
            return values.FirstOrDefault();
        }

        /// <summary>
        /// Only a non-empty first value replaces the stored token; an empty NewToken header leaves
        /// the token unchanged.
        /// </summary>
        private void ReadNewTokenFromResponseMessageHeaders(HttpResponseHeaders headers)
        {
            if (headers.TryGetValues("NewToken", out IEnumerable<string> values))
            {
                string newToken = values.FirstOrDefault();
                if (!string.IsNullOrEmpty(newToken))
                {
                    _settingsData.SetCurrentMobileServerToken(newToken);
                }
            }
        }

        /// <summary>
        /// Null headers are ignored; otherwise the first ServerVersion value is stored.
        /// </summary>
        private void ReadServerVersionFromResponseMessageHeaders(HttpResponseHeaders headers)
        {
            if (headers == null)
            {
                return;
            }

            if (headers.TryGetValues("ServerVersion", out IEnumerable<string> values))
            {
                _settingsData.SetCurrentMobileServerVersion(values.FirstOrDefault());
            }
        }

        /// <summary>
        /// Throws a localized ConnectionFailedException when the first Server header value contains
        /// a specific marker string; an absent or non-matching header lets the response pass.
        /// </summary>
        private void CheckForOldMobileServer(HttpResponseHeaders headers)
        {
            if (headers == null)
            {
                return;
            }

            if (headers.TryGetValues("Server", out IEnumerable<string> values))
            {
                var serverHeaderValue = values.FirstOrDefault();
                if (serverHeaderValue != null && serverHeaderValue.Contains("RedCoronaEmbedded"))
                {
                    throw new ConnectionFailedException(_localizationProvider.Localize("RestClient_Error_OldServer"));
                }
            }
        }

        private string HandleSuccessfulLoginResponse(string loginName, CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.HttpStringResponse response)
        {
            // Parses the body as untyped JSON and reads access_token and session_info; a null
            // parse result, or either value missing or empty, throws DataProviderException.
            dynamic content = JsonConvert.DeserializeObject(response.Content);
            if (content == null)
            {
                throw new DataProviderException($"Missing access_token and session_info");
            }

            string accessToken = content["access_token"];
            string sessionInfo = content["session_info"];
            if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(sessionInfo))
            {
                throw new DataProviderException($"Missing access_token or session_info");
            }

            // Settings are written only after both values are validated, so a bad login response
            // leaves the stored token and user name unchanged.
            _settingsData.SetCurrentMobileServerToken(accessToken);
            _settingsData.SetCurrentMobileServerLastLoginUserName(loginName);
            ReadServerVersionFromResponseMessageHeaders(response?.Message?.Headers);

            return sessionInfo;
        }
        #endregion
    }
}
