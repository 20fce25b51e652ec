/*
 * Device and app information: window size with a change event, settable screen density and start
 * time, version, platform, OS and device strings, clipboard copy, status bar height and
 * third-party license loading. GetPlatform and the awaited license results are marked as never
 * null. HttpRestClient sends GetTechnicalVersion as its ClientVersion header and leaves the header
 * out when the value is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IApplicationInfo
    {
        event Action<Size> WindowSizeChanged;

        Size WindowSize { get; set; }

        float ScreenDensity { get; set; }

        DateTime StartTime { get; set; }

        string GetDisplayVersion();

        string GetTechnicalVersion();

        string GetCoreLibraryVersion();

        [NotNull]
        string GetPlatform();

        string GetOsVersion();

        string GetDeviceInfo();

        void CopyToClipboard(string text);

        string GetDeviceName();

        string GetDeviceIdentifier();

        string GetMacAddress();

        string GetVersionHistory();

        float GetStatusBarHeight();

        [ItemNotNull]
        Task<List<ThirdPartyLicense>> LoadThirdPartyLicensesAsync();

        [ItemNotNull]
        Task<string> LoadThirdPartyLicenseTextAsync(ThirdPartyLicense license);
    }
}
