/*
 * Settings with change notification: bug report send mode, connection timeout, and a settable
 * callback for changes of the current mobile server.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.MobileApp.Shared.Core.Service
{
    public interface ISettingsData : INotifyPropertyChanged
    {
        Action OnCurrentMobileServerChanged { get; set; }

        BugReportSendMode BugReportSendMode { get; set; }

        int ConnectionTimeout { get; set; }
    }
}
