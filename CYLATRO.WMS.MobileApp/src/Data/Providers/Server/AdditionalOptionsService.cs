/*
 * Fetches additional options from the server's "additionaloptions" endpoint, filtered by workflow
 * object keys and Vorlagensettyp values that are sent as repeated query parameters.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Utils;
using System.Text;
using CYLATRO.MobileApp.Shared.Core;
using WorkflowObjectId = CYLATRO.WMS.MobileApp.Model.WorkflowObjectId;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
	public class AdditionalOptionsService : RestClientService, IAdditionalOptionsService
	{
		public AdditionalOptionsService(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		public async Task<Model.AdditionalOptions> GetAdditionalOptionsAsync(CancellationToken cancellationToken, WorkflowObjectId[] workflowObjectKeys, VorlagensetTyp[] vorlagensettyps)
		{
			StringBuilder baseUrl = new StringBuilder("additionaloptions");

			// Params
			var paramCount = 0;
			// The first parameter appended gets "?" and every later one "&", and one counter spans
			// both arrays so the query stays valid. For example, keys [3, 5] with types [2] give
			// "additionaloptions?workflowObjectKey=3&workflowObjectKey=5&vorlagensettyp=2", while
			// null or empty arrays leave the bare path.
			if (workflowObjectKeys != null)
			{
				foreach (var workflowObjectKey in workflowObjectKeys)
				{
					string prefix = paramCount == 0 ? "?" : "&";

					// Each enum value is sent as its integer value, not its name.
					baseUrl.Append($"{prefix}workflowObjectKey={(int)workflowObjectKey}");
					paramCount++;
				}
			}
			if (vorlagensettyps != null)
			{
				foreach (var vogagensettype in vorlagensettyps)
				{
					string prefix = paramCount == 0 ? "?" : "&";

					baseUrl.Append($"{prefix}vorlagensettyp={(int)vogagensettype}");
					paramCount++;
				}
			}
				

			// The finished relative URL goes to the inherited GetObjectAsync, typed with the model
			// to return and the transfer object type.
			return await GetObjectAsync<Model.AdditionalOptions, MobileAdditionalOptionsDto>(cancellationToken, baseUrl.ToString());
		}
	}
}
