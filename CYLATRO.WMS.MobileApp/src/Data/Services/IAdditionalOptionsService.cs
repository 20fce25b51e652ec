/*
 * Declares one cancellable asynchronous query that takes arrays of workflow object ids and
 * template-set types and returns AdditionalOptions.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IAdditionalOptionsService
    {
        Task<AdditionalOptions> GetAdditionalOptionsAsync(CancellationToken cancellationToken, WorkflowObjectId[] workflowObjectKeys, VorlagensetTyp[] vorlagensettyps);
    }
}
