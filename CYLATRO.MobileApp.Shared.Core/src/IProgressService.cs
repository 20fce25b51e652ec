/*
 * Progress indicator contract keyed by identifier, offering Show, Dismiss, an Update with a show
 * flag, CurrentIdentifier and checks for one identifier or for any.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IProgressService
    {
        string CurrentIdentifier { get; }

        void Update(bool show, string identifier, string text = null, string cancel = null, Action cancelAction = null);

        void Show(string identifier, string text = null, string cancel = null, Action cancelAction = null);

        void Dismiss(string identifier);

        bool IsShowingProgress(string identifier);

        bool IsShowingProgress();
    }
}
