/*
 * Keeps the shared AutoStore state behind one lock: availability, the selected port, that port's
 * state and the content capacity steps. The setters cascade. Switching IsAvailable to false clears
 * Port and ContentCapacitySteps, and any change of Port clears PortState, so port data does not
 * outlive its port. Each cascade runs only when Set reports a change.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreState : ObservableObject, IAutoStoreState
    {
        /// <summary>
        /// Each getter and setter takes this lock. The cascading setters call other setters while
        /// holding it, which works because a C# lock is reentrant on the same thread.
        /// </summary>
        private readonly object _lockObject = new object();
        
        private AutoStorePort _port;
        private bool _isAvailable;
        private AutoStorePortState _portState;
        private int _contentCapacitySteps;

        public bool IsAvailable
        {
            get
            {
                lock (_lockObject)
                {
                    return _isAvailable;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    // Only a change to false resets the port data. Setting false again when it is
                    // already false does nothing.
                    if (Set(ref _isAvailable, value) && !value)
                    {
                        Port = null;
                        ContentCapacitySteps = 0;
                    }
                }
            }
        }

        public AutoStorePort Port
        {
            get
            {
                lock (_lockObject)
                {
                    return _port;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    // Any new port, null included, discards the old port state.
                    if (Set(ref _port, value))
                    {
                        PortState = null;
                    }
                }
            }
        }

        public bool HasPortId => PortId > 0;

        /// <summary>
        /// PortId is 0 when there is no port, so HasPortId is then false. Both read Port through
        /// its locked getter.
        /// </summary>
        public int PortId => Port?.PortId ?? 0;

        public AutoStorePortState PortState
        {
            get
            {
                lock (_lockObject)
                {
                    return _portState;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    Set(ref _portState, value);
                }
            }
        }

        public int ContentCapacitySteps
        {
            get
            {
                lock (_lockObject)
                {
                    return _contentCapacitySteps;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    // Also reset to 0 whenever IsAvailable turns false.
                    Set(ref _contentCapacitySteps, value);
                }
            }
        }
    }
}
