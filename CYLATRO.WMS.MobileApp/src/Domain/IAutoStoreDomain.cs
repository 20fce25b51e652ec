/*
 * Coordinates one AutoStore port for the app's processes. It keeps the selected port and its
 * state, exposes the service requests for ports and bins, and tracks the current process. A
 * process registers through StartProcess, which also makes it current, and leaves through
 * StopProcess. Three events drive the UI, one of them carrying the list of ports to choose from.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IAutoStoreDomain
        : INotifyPropertyChanged
    {
        event System.Action OnShowStateSelected;
        event System.Action<IList<AutoStorePort>> OnShowPortChoice;
        event System.Action<string> OnChangePortRestrictedByProcess;

        AutoStorePort Port { get; set; }

        IAutoStoreState AutoStoreState { get; }

        IGetAllAutoStorePortServiceRequest GetPortServiceRequest { get; }
        IGetAutoStorePortStateServiceRequest GetPortStateServiceRequest { get; }
        IRequestAutoStoreBinServiceRequest RequestBinServiceRequest { get; }
        ICloseAutoStoreBinServiceRequest CloseBinServiceRequest { get; }
        ICloseAutoStorePortServiceRequest ClosePortServiceRequest { get; }

        /// <summary>
        /// Settable directly as well as through StartProcess and StopProcess.
        /// </summary>
        IAutoStoreProcess CurrentProcess { get; set; }

        /// <summary>
        /// Registers and starts the given process and sets it as the current process
        /// </summary>
        /// <param name="process"> The process which needs AutoStore-functionality </param>
        void StartProcess(IAutoStoreProcess process);
        void StopProcess();

        void ChangePort();
        void ShowState();
        void UpdateState();
        void RequestEmptyBin();
        /// <summary>
        /// The content is optional and defaults to null.
        /// </summary>
        void CloseBin(AutoStoreBinContent content = null);
        void ClosePort(AutoStoreBinContent content = null);

        /// <summary>
        /// Decides from a caught exception rather than from domain state.
        /// </summary>
        bool IsContentCodeMissing(System.Exception exception);
        bool CanTerminate();
    }
}
