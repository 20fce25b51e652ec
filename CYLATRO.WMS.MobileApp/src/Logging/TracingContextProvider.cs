/*
 * Extends the shared tracing context with user, server and settings data taken from ISettingsData.
 * FillBuilderWithTracingContextWithoutLog writes the user block first, then the base context, then
 * the servers and a list of settings. User details come from the last login stored on the current
 * mobile server. They are left out or returned empty when SendDiagnosticsAnonymous is set or no
 * server is current.
 */
using System;
using System.Text;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Logging
{
    public class TracingContextProvider : CYLATRO.MobileApp.Shared.Core.Logging.TracingContextProvider
    {
        private readonly ISettingsData _settingsData;

        public TracingContextProvider(ILogManager logManager, IApplicationInfo applicationInfo, ISettingsData settingsData)
            : base(logManager, applicationInfo)
        {
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }
        
        /// <summary>
        /// Empty when no server is current or diagnostics are anonymous. Each user getter here
        /// repeats this guard, so the anonymous setting hides user data even when called outside
        /// the builder.
        /// </summary>
        public string GetUserFirma()
        {
            var currentMobileServer = _settingsData.CurrentMobileServer;
            
            if (currentMobileServer == null || _settingsData.SendDiagnosticsAnonymous)
            {
                return string.Empty;
            }

            return currentMobileServer.LastLoginUserFirma;
        }

        public string GetUserTelefon()
        {
            var currentMobileServer = _settingsData.CurrentMobileServer;
            
            if (currentMobileServer == null || _settingsData.SendDiagnosticsAnonymous)
            {
                return string.Empty;
            }

            return currentMobileServer.LastLoginUserTelefon;
        }

        public string GetUserAuthId()
        {
            var currentMobileServer = _settingsData.CurrentMobileServer;
            
            if (currentMobileServer == null || _settingsData.SendDiagnosticsAnonymous)
            {
                return string.Empty;
            }

            return currentMobileServer.LastLoginUserAuthId;
        }

        protected override void FillBuilderWithTracingContextWithoutLog(StringBuilder builder)
        {
            // In anonymous mode the user block is skipped entirely, so those lines are omitted
            // rather than written with empty values.
            if (_settingsData.SendDiagnosticsAnonymous == false)
            {
                builder.AppendFormat("Benutzer: {0}", GetUserName()).AppendLine();
                builder.AppendFormat("Firma: {0}", GetUserFirma()).AppendLine();
                builder.AppendFormat("E-Mail: {0}", GetUserEmail()).AppendLine();
                builder.AppendFormat("Telefon: {0}", GetUserTelefon()).AppendLine();
                builder.AppendFormat("Auth-ID: {0}", GetUserAuthId()).AppendLine();
            }
            // The base context is written after the user block and before the server data, which
            // fixes the order of the output.
            base.FillBuilderWithTracingContextWithoutLog(builder);

            // With no current server, the version and current-server lines are still written, with
            // empty values.
            builder.AppendFormat("Server-Version: {0}", _settingsData.CurrentMobileServer?.Version).AppendLine();
            builder.AppendFormat("Current MobileServer: {0}", CreateContextForMobileServer(_settingsData.CurrentMobileServer)).AppendLine();
            builder.AppendLine("Andere MobileServers:");
            foreach (var mobileServer in _settingsData.MobileServers)
            {
                // The current server is compared with == and left out, since it was already
                // written above.
                if (mobileServer == _settingsData.CurrentMobileServer)
                {
                    continue;
                }

                builder.AppendFormat("- {0}", CreateContextForMobileServer(mobileServer)).AppendLine();
            }

            builder.AppendLine("Settings:");
            // Only the name and identifier of the last Bluetooth device are written, and null
            // gives an empty value.
            builder.AppendFormat("BluetoothAddress: {0}", CreateContextForBluetoothDeviceDescription(_settingsData.LatestBluetoothDevice)).AppendLine();
            builder.AppendFormat("BluetoothAutoConnectionEnabled: {0}", _settingsData.BluetoothAutoConnectionEnabled).AppendLine();
            builder.AppendFormat("AutoFocusEnabled: {0}", _settingsData.AutoFocusEnabled).AppendLine();
            builder.AppendFormat("ConnectionTimeout: {0}", _settingsData.ConnectionTimeout).AppendLine();
            builder.AppendFormat("BoxenBestaetigungDuration: {0}", _settingsData.BoxenBestaetigungDuration).AppendLine();
            builder.AppendFormat("SpeakerEnabled: {0}", _settingsData.SpeakerEnabled).AppendLine();
            builder.AppendFormat("ControlSoundEnabled: {0}", _settingsData.ControlSoundEnabled).AppendLine();
            builder.AppendFormat("ReadySoundEnabled: {0}", _settingsData.ReadySoundEnabled).AppendLine();
            builder.AppendFormat("ErrorSoundEnabled: {0}", _settingsData.ErrorSoundEnabled).AppendLine();
            builder.AppendFormat("ConfirmationSoundEnabled: {0}", _settingsData.ConfirmationSoundEnabled).AppendLine();
            builder.AppendFormat("KeyboardVisible: {0}", _settingsData.KeyboardVisible).AppendLine();
            builder.AppendFormat("QuantityPrefixEnabled: {0}", _settingsData.QuantityPrefixEnabled).AppendLine();
            builder.AppendFormat("NumPadAutoOpenEnabled: {0}", _settingsData.NumPadAutoOpenEnabled).AppendLine();
            builder.AppendFormat("EingabeLayout: {0}", _settingsData.EingabeLayout).AppendLine();
        }

        private string CreateContextForMobileServer(MobileServer mobileServer)
        {
            if (mobileServer == null) return string.Empty;

            // Gives the identifier followed by "[cert]" when certificate info exists. Without it
            // the text ends in a space.
            var certInfo = mobileServer.HasCertificateInfo() ? "[cert]" : string.Empty;
            return mobileServer.Identifier + " " + certInfo;
        }

        private string CreateContextForBluetoothDeviceDescription(BluetoothDeviceDescription deviceDescription)
        {
            if (deviceDescription == null) return string.Empty;

            return deviceDescription.Name + " " + deviceDescription.Identifier;
        }

        private string GetUserEmail()
        {
            var currentMobileServer = _settingsData.CurrentMobileServer;
            
            if (currentMobileServer == null || _settingsData.SendDiagnosticsAnonymous)
            {
                return string.Empty;
            }

            return currentMobileServer.LastLoginUserEmail;
        }

        private string GetUserName()
        {
            var currentMobileServer = _settingsData.CurrentMobileServer;
            
            if (currentMobileServer == null || _settingsData.SendDiagnosticsAnonymous)
            {
                return string.Empty;
            }

            // Both login names are joined by a space, so an empty display name leaves a trailing
            // space.
            return currentMobileServer.LastLoginUserName + " " + currentMobileServer.LastLoginUserDisplayName;
        }
    }
}
