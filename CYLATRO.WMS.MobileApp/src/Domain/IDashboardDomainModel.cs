/*
 * Exposes the selected dashboard widget and the following widgets, plus actions that open
 * settings, feedback and goods receipt. It also carries the usual change notification and
 * disposal.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IDashboardDomainModel
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged,
          System.IDisposable
    {
        Widget SelectedDashboardWidget { get; set; }
        List<Widget> NextDashboardWidgets { get; }

        void SelectSettings();

        void SelectFeedback();

        void SelectWareneingang();

        void PlaceholderSelected();
    }
}
