using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    /// <summary>
    /// Formatter for <see cref="WorkflowObjectId" />
    /// </summary>
    public interface IWorkflowObjectFormatter : IEnumFormatter<WorkflowObjectId>
    {
    }
}
