/*
 * Provides shared device and app information; platform subclasses supply version, platform,
 * device, clipboard and status bar details. It tracks the window size and raises WindowSizeChanged
 * when it changes. It also defaults screen density to 1, records the construction time as
 * StartTime, and picks a MAC address from the running network interfaces. Version history and
 * third-party license loading return empty results unless overridden.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public abstract class BaseApplicationInfo : IApplicationInfo
    {
        private const string CoreLibraryVersion = "1.10.7.0_12172_1021-0740_d6075a757740fc13d50238b8d88e21fdc870df59";

        private Size _windowSize;

        protected BaseApplicationInfo()
        {
            // A size of -1 by -1 differs from any real size, so the first assignment of an actual
            // size always raises WindowSizeChanged.
            _windowSize = new Size(-1, -1);
            ScreenDensity = 1;
            StartTime = DateTime.Now;
        }

        public event Action<Size> WindowSizeChanged;

        public abstract string GetDisplayVersion();

        public abstract string GetTechnicalVersion();

        public abstract string GetPlatform();

        public abstract string GetOsVersion();

        public abstract string GetDeviceInfo();

        public abstract void CopyToClipboard(string text);

        public abstract string GetDeviceIdentifier();

        public abstract float GetStatusBarHeight();

        public float ScreenDensity { get; set; }

        public DateTime StartTime { get; set; }

        public Size WindowSize
        {
            get => _windowSize;
            set
            {
                // Setting an equal size raises nothing; the event carries the new size.
                if (!_windowSize.Equals(value))
                {
                    _windowSize = value;
                    WindowSizeChanged?.Invoke(value);
                }
            }
        }

        public string GetCoreLibraryVersion()
        {
            return CoreLibraryVersion;
        }

        public virtual string GetDeviceName()
        {
            return Dns.GetHostName();
        }

        public virtual string GetMacAddress()
        {
            try
            {
                NetworkInterface[] defaultNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                // Interface preference is the first Wi-Fi interface that is up, then Ethernet that
                // is up, then any up interface with a non-empty physical address.
                var networkInterface = defaultNetworkInterfaces.FirstOrDefault(a =>
                                           a.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 &&
                                           a.OperationalStatus == OperationalStatus.Up) ??
                                       defaultNetworkInterfaces.FirstOrDefault(a =>
                                           a.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                                           a.OperationalStatus == OperationalStatus.Up) ??
                                       defaultNetworkInterfaces.FirstOrDefault(a =>
                                           (a.GetPhysicalAddress().GetAddressBytes().Length != 0) &&
                                           a.OperationalStatus == OperationalStatus.Up);

                if (networkInterface != null)
                {
                    var address = networkInterface.GetPhysicalAddress().GetAddressBytes();
                    // Each byte becomes two lowercase hex digits joined by colons, so bytes 0x00,
                    // 0x1A, 0xFF give "00:1a:ff".
                    var macAddress = string.Join(":", address.Select(m => $"{m:x2}"));
                    return macAddress;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            // An empty string means no suitable interface was found or the lookup threw.
            return string.Empty;
        }

        public virtual string GetVersionHistory()
        {
            return string.Empty;
        }

        /// <summary>
        /// The default result is a completed task holding an empty list.
        /// </summary>
        public virtual Task<List<ThirdPartyLicense>> LoadThirdPartyLicensesAsync()
        {
            return Task.FromResult(new List<ThirdPartyLicense>());
        }

        public virtual Task<string> LoadThirdPartyLicenseTextAsync(ThirdPartyLicense license)
        {
            return Task.FromResult(string.Empty);
        }
    }
}
