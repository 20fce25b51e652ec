/*
 * Exposes its choice items as a non-generic IList.
 */
using System.Collections;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    public interface IMultipleChoiceViewModel
    {
        IList Items { get; }
    }
}
