/*
 * Application-wide controller: lifecycle calls for start, sleep, resume and stop, startup
 * navigation, back and quit requests, plus entry points for a crash report from the last run,
 * opened URLs and Bluetooth input.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IApplicationController : IDisposable
    {
        void Start();

        void Sleep();

        void Resume();

        void Stop();

        void NavigateToStartup();

        bool HandleGoBackRequest();

        bool HandleBackButtonPressed();

        void HandleQuitAppRequest();

        void QuitApp();

        void HandleCrashOnLastRun(CrashInformation crashInformation);

        void HandleOpenUrl(Uri uri);

        void HandleBluetoothInput(string input);
    }
}
