/*
 * Provides the request pipeline shared by the server services. Each helper checks the cancellation
 * token and sends the request through IHttpRestClient. It then deserializes the JSON reply into a
 * DTO with Newtonsoft.Json and maps it to the app model with IDataMapper. The GET helpers return
 * null when there is no content or no DTO. The POST helper and the typed DELETE helper turn the
 * JSON payload of a ForbiddenContentException into the mapped model before rethrowing, so catch
 * blocks see a model instead of raw JSON. Encode URL-encodes values that derived classes put into
 * query strings.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Mappings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using Newtonsoft.Json.Linq;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public abstract class RestClientService
    {
        protected RestClientService(IServiceProvider serviceProvider)
        {
            // A null provider is rejected here, because every request resolves its client and
            // mapper through it.
            ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        protected IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// The client and the mapper below are fetched from the provider again on every property
        /// access.
        /// </summary>
        protected IHttpRestClient RestClient => ServiceProvider.GetInstance<IHttpRestClient>();

        protected IDataMapper DataMapper => ServiceProvider.GetInstance<IDataMapper>();

        protected async Task<TModelType> GetObjectAsync<TModelType, TDtoType>(CancellationToken cancellationToken, string url)
            where TModelType : class
            where TDtoType : class
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            // request async
            string content = await RestClient.GetAsync(cancellationToken, url).ConfigureAwait(false);

            // Stays null for a null reply, so the method returns null instead of throwing. A JSON
            // "null" body also deserializes to null.
            TDtoType dto = null;

            // deserialize object
            if (content != null)
            {
                dto = JsonConvert.DeserializeObject<TDtoType>(content);
            }
            
            // map object
            if (dto != null)
            {
                // Mapping runs on the thread pool. If the token is cancelled before the task
                // starts, Task.Run returns a cancelled task and the await throws.
                return await Task.Run(() => DataMapper.Map<TModelType>(dto), cancellationToken).ConfigureAwait(false);
            }

            return null;
        }

        protected async Task<List<TItemModelType>> GetListAsync<TItemModelType, TItemDtoType>(CancellationToken cancellationToken, string url)
            where TItemModelType : class
            where TItemDtoType : class
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            // request async
            string content = await RestClient.GetAsync(cancellationToken, url);
            
            // Same null handling as GetObjectAsync: no content or a JSON null gives null rather
            // than a list. The mapping here runs inline.
            List<TItemDtoType> dtos = null;

            // deserialize object
            if (content != null)
            {
                dtos = JsonConvert.DeserializeObject<List<TItemDtoType>>(content);
            }
            
            // map object
            if (dtos != null)
            {
                return DataMapper.MapList<TItemModelType>(dtos);
            }
            
            return null;
        }

        /// <summary>
        /// Posts without a body. The request types are both string, so the null model takes the
        /// cast branch and no mapping is tried.
        /// </summary>
        protected async Task<TResultModelType> PostObjectAsync<TResultModelType, TResultDtoType>(CancellationToken cancellationToken, string url, Guid identifier)
            where TResultModelType : class
            where TResultDtoType : class
        {
            return await PostObjectAsync<string, string, TResultModelType, TResultDtoType>(cancellationToken, url, null, identifier);
        }

        protected async Task<TResultModelType> PostObjectAsync<TRequestModelType, TRequestDtoType, TResultModelType, TResultDtoType>(CancellationToken cancellationToken, string url, TRequestModelType requestModel, Guid identifier, bool compress = false)
            where TRequestModelType : class
            where TRequestDtoType : class
            where TResultModelType : class
            where TResultDtoType : class
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            TResultModelType model;
            
            try
            {
                // When the request DTO and model types are the same, the model is sent as it is;
                // otherwise the mapper converts it. From the overload above, a null string model
                // gives a null requestDto, which the next check accepts.
                TRequestDtoType requestDto = typeof(TRequestDtoType) == typeof(TRequestModelType)
                    ? requestModel as TRequestDtoType
                    : DataMapper.Map<TRequestDtoType>(requestModel);

                // A non-null model that casts or maps to null raises an error before any request
                // is sent.
                if (requestModel != null && requestDto == null)
                {
                    throw new InvalidOperationException("RestClientService.PostObjectAsync: requestDto is null");
                }

                string content = await RestClient.PostAsync(cancellationToken, url, requestDto, identifier, compress);
                
                TResultDtoType dto = JsonConvert.DeserializeObject<TResultDtoType>(content);

                // map object
                model = DataMapper.Map<TResultModelType>(dto);
            }
            catch (ForbiddenContentException forbiddenContentException)
            {
                //deserialize und mapp wenn möglich content
                if (forbiddenContentException.Content is JObject content)
                {
                    // The 403 payload goes through the same DTO and mapper as a success reply, and
                    // the mapped model replaces Content. A payload that is not a JSON object is
                    // left unchanged.
                    var dto = content.ToObject<TResultDtoType>();
                    model = DataMapper.Map<TResultModelType>(dto);
                    forbiddenContentException.Content = model;
                }

                // throw weil status Code == 403
                throw;
            }

            return model;
        }

        /// <summary>
        /// Passes through the bool that the rest client returns for the DELETE.
        /// </summary>
        protected async Task<bool> DeleteObjectAsync(CancellationToken cancellationToken, string url)
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            // request async
            return await RestClient.DeleteAsync(cancellationToken, url);
        }

        /// <summary>
        /// Returns the raw response body of the DELETE without deserializing it.
        /// </summary>
        protected Task<string> DeleteObjectRetournsResponseContentAsync(CancellationToken cancellationToken, string url)
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            // request async
            return RestClient.DeleteRetournsResponseContentAsync(cancellationToken, url);
        }

        protected async Task<TResultModelType> DeleteAsync<TResultModelType, TResultDtoType>(CancellationToken cancellationToken, string url)
            where TResultModelType : class
            where TResultDtoType : class
        {
            // cancel before request if requested
            cancellationToken.ThrowIfCancellationRequested();

            // request async
            TResultModelType model;

            try
            {
                // The typed DELETE reads the response body and sends it through the same
                // deserialize, map and 403 handling as PostObjectAsync.
                string content = await RestClient.DeleteRetournsResponseContentAsync(cancellationToken, url);
                TResultDtoType dto = JsonConvert.DeserializeObject<TResultDtoType>(content);

                // map object
                model = DataMapper.Map<TResultModelType>(dto);
            }
            catch (ForbiddenContentException forbiddenContentException)
            {
                //deserialize und mapp wenn möglich content
                if (forbiddenContentException.Content is JObject content)
                {
                    var dto = content.ToObject<TResultDtoType>();
                    model = DataMapper.Map<TResultModelType>(dto);
                    forbiddenContentException.Content = model;
                }

                // throw weil status Code == 403
                throw;
            }

            return model;
        }

        /// <summary>
        /// HttpUtility.UrlEncode turns spaces into '+' and escapes characters such as '&amp;', '='
        /// and '?', so an encoded value cannot end or split a query parameter.
        /// </summary>
        protected  string Encode(string value)
        {
            return System.Web.HttpUtility.UrlEncode(value);
        }
    }
}
