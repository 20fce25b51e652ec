// Stand-in for the host's WMS event publishers (CYLATRO.WMS.Events.Contracts): they record what is raised.
namespace CYLATRO.WMS.Events.Contracts
{
    /// <summary>One raised event: its name and arguments in call order.</summary>
    public sealed record RaisedEvent(string Name, IReadOnlyList<object> Arguments);
}

namespace CYLATRO.WMS.Events.Contracts.Packing
{
    public interface IPackingEventPublisher
    {
        void RaiseOrderStarted(int pickListId, int orderId);

        void RaiseOrderBooked(int orderId, int deliveryNoteId);

        void RaiseOrderBookedPartially(int orderId, int deliveryNoteId);

        void RaisePackageCreated(int orderId, string packageId, int shippingMethodId);

        void RaisePackageIdCreated(int orderId, string packageId, int shippingMethodId);

        void RaisePackageRemoved(int orderId, string packageId, int shippingMethodId);

        void RaisePackagingMaterialAdded(int orderId, int itemId, string packageId);

        void RaisePackagingMaterialRemoved(int orderId, int itemId, string packageId);

        void RaisePositionAdded(int orderId, int itemId, decimal quantity, string quantityText, string unit, string batchData, string packageId);

        void RaisePositionRemoved(int orderId, int itemId, decimal quantity, string quantityText, string unit, string batchData, string packageId);

        void RaiseShippingMethodUpdated(int orderId, int shippingMethodId);

        void RaiseWeightUpdated(int orderId, string packageId, decimal weight);

        /// <summary>Until the returned scope is disposed, raised events are dropped.</summary>
        IDisposable SuppressEvents();
    }

    public class PackingEventPublisher : IPackingEventPublisher
    {
        private readonly List<RaisedEvent> _events = new();
        private int _suppressions;

        public IReadOnlyList<RaisedEvent> Events
        {
            get
            {
                lock (_events)
                {
                    return _events.ToList();
                }
            }
        }

        private void Record(string name, params object[] arguments)
        {
            lock (_events)
            {
                if (_suppressions == 0)
                {
                    _events.Add(new RaisedEvent(name, arguments));
                }
            }
        }

        public void RaiseOrderStarted(int pickListId, int orderId) => Record(nameof(RaiseOrderStarted), pickListId, orderId);

        public void RaiseOrderBooked(int orderId, int deliveryNoteId) => Record(nameof(RaiseOrderBooked), orderId, deliveryNoteId);

        public void RaiseOrderBookedPartially(int orderId, int deliveryNoteId) => Record(nameof(RaiseOrderBookedPartially), orderId, deliveryNoteId);

        public void RaisePackageCreated(int orderId, string packageId, int shippingMethodId) => Record(nameof(RaisePackageCreated), orderId, packageId, shippingMethodId);

        public void RaisePackageIdCreated(int orderId, string packageId, int shippingMethodId) => Record(nameof(RaisePackageIdCreated), orderId, packageId, shippingMethodId);

        public void RaisePackageRemoved(int orderId, string packageId, int shippingMethodId) => Record(nameof(RaisePackageRemoved), orderId, packageId, shippingMethodId);

        public void RaisePackagingMaterialAdded(int orderId, int itemId, string packageId) => Record(nameof(RaisePackagingMaterialAdded), orderId, itemId, packageId);

        public void RaisePackagingMaterialRemoved(int orderId, int itemId, string packageId) => Record(nameof(RaisePackagingMaterialRemoved), orderId, itemId, packageId);

        public void RaisePositionAdded(int orderId, int itemId, decimal quantity, string quantityText, string unit, string batchData, string packageId)
            => Record(nameof(RaisePositionAdded), orderId, itemId, quantity, quantityText, unit, batchData, packageId);

        public void RaisePositionRemoved(int orderId, int itemId, decimal quantity, string quantityText, string unit, string batchData, string packageId)
            => Record(nameof(RaisePositionRemoved), orderId, itemId, quantity, quantityText, unit, batchData, packageId);

        public void RaiseShippingMethodUpdated(int orderId, int shippingMethodId) => Record(nameof(RaiseShippingMethodUpdated), orderId, shippingMethodId);

        public void RaiseWeightUpdated(int orderId, string packageId, decimal weight) => Record(nameof(RaiseWeightUpdated), orderId, packageId, weight);

        public IDisposable SuppressEvents()
        {
            lock (_events)
            {
                _suppressions++;
            }

            return new Suppression(this);
        }

        private sealed class Suppression : IDisposable
        {
            private PackingEventPublisher _owner;

            public Suppression(PackingEventPublisher owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                PackingEventPublisher owner = Interlocked.Exchange(ref _owner, null);
                if (owner != null)
                {
                    lock (owner._events)
                    {
                        owner._suppressions--;
                    }
                }
            }
        }
    }
}

namespace CYLATRO.WMS.Events.Contracts.Shipping
{
    public interface IShipmentEventPublisher
    {
        void RaiseLabelStarted(int orderId, List<int> shipmentIds);
    }

    public class ShipmentEventPublisher : IShipmentEventPublisher
    {
        private readonly List<RaisedEvent> _events = new();

        public IReadOnlyList<RaisedEvent> Events
        {
            get
            {
                lock (_events)
                {
                    return _events.ToList();
                }
            }
        }

        public void RaiseLabelStarted(int orderId, List<int> shipmentIds)
        {
            lock (_events)
            {
                _events.Add(new RaisedEvent(nameof(RaiseLabelStarted), new object[] { orderId, shipmentIds.ToList() }));
            }
        }
    }
}
