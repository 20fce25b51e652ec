/*
 * Exposes one call that notifies a reset of a collection.
 */
namespace CYLATRO.MobileApp.Shared.Core.Model
{
    public interface INotifyCollection
    {
        void NotifyCollectionReset();
    }
}
