/*
 * Shows the solution for a given diagnostics result.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

namespace CYLATRO.MobileApp.Shared.Core.Diagnostics
{
    public interface IDiagnosticsHandler
    {
        void ShowSolution(DiagnosticsResult result);
    }
}
