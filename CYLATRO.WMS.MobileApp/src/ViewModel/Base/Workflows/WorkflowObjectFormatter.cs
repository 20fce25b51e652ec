/*
 * Formats WorkflowObjectId values as display text using only the inherited enum formatting.
 * ObjectGroupViewModel uses it for its header titles.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    public class WorkflowObjectFormatter : EnumFormatter<WorkflowObjectId>, IWorkflowObjectFormatter
    {
        public WorkflowObjectFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
