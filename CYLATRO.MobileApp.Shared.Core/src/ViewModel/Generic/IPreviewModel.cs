/*
 * A preview made of a title and details text.
 */
namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Generic
{
    public interface IPreviewModel
    {
        string Title { get; }

        string Details { get; }
    }
}
