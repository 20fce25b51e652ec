/*
 * Shows and dismisses a progress indicator by identifier, optionally with text and a cancel
 * action.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IProgressPresenter
    {
        void Show(string identifier, string text = null, string cancel = null, Action cancelAction = null);

        void Dismiss(string identifier);
    }
}
