using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    /// <summary>
    /// Enthält den aktuellen Status eines AutoStore Systems
    /// </summary>
    public interface IAutoStoreState : INotifyPropertyChanged
    {
        /// <summary>
        /// Gibt an ob das System Verfügbar ist.
        /// </summary>
        bool IsAvailable { get; set; }
        /// <summary>
        /// invalid null
        /// </summary>
        AutoStorePort Port { get; set; }
        /// <summary>
        /// PortId is only meaningful when HasPortId is true.
        /// </summary>
        bool HasPortId { get; }
        int PortId { get; }
        /// <summary>
        /// Port and port state are settable and change notification is part of the contract, so UI
        /// bindings follow them.
        /// </summary>
        AutoStorePortState PortState { get; set; }
        /// <summary>
        /// Manche Systeme sind als AutoStore-Schnittstelle zum WMS registriert, können aber auch zu anderen Bereichen zählen. Diese haben eine Platzkapazität von 0.
        /// </summary>
        int ContentCapacitySteps { get; set; }
    }
}
