/*
 * Bundles, on top of the shared parameter interface, the app-wide services a process controller
 * uses. These are authorization, settings, user state, sound, text-to-speech formatting, and the
 * application, AutoStore and permanent inventory controllers.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IProcessControllerParams
        : CYLATRO.MobileApp.Shared.Core.Domain.IProcessControllerParams
    {
        IAuthorizationDomain AuthorizationDomain { get; }
        ITextToSpeechFormatter TextToSpeechFormatter { get; }
        ISettingsData SettingsData { get; }
        IApplicationController ApplicationController { get; }
        IAutoStoreController AutoStoreController { get; }
        IPermanentInventurController PermanentInventurController { get; }
        /// <summary>
        /// IAuthorizationDomain also exposes a UserState, so this is reachable through
        /// AuthorizationDomain as well.
        /// </summary>
        IUserState UserState { get; }

        ISoundPlayService SoundPlayService { get; }
    }

}
