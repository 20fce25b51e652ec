/*
 * Rolling-picking version of the article pick page. It passes null for the base constructor's last
 * two arguments. It adds a BoxenCommand that forwards to the domain's BoxenRequested and is
 * enabled only while MoreButtonAvalible allows the boxes quick button. Typing in the article
 * number field depends on a server feature and a user right.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    /// <inheritdoc />
    public class PickArtikelViewModel : Kommissionierung.PickArtikelViewModel
    {
        public PickArtikelViewModel(
            IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IArtikelSpeicherTypeFormatter artikelSpeicherTypeFormatter) 
            : base(
                parameters,
                rollendeKommissionierung,
                mengeFormatter,
                applicationController,
                artikelSpeicherTypeFormatter,
                null,
                null)
        {
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));

            // The command runs the domain method directly. Its can-execute check is evaluated
            // through MoreButtonAvalible each time it is queried.
            BoxenCommand = CreateCommand(this.RollendeKommissionierung.BoxenRequested,
                () => MoreButtonAvalible(QuickButtonPickProzess.BoxenButton),
                nameof(BoxenCommand));
        }

        /// <summary>
        /// Gibt den Platz zurück mit dem gearbeitet wird
        /// </summary>
        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// Gibt zurück ob Eingabe in der Artikelnummer erlaubt ist
        /// </summary>
        /// <returns></returns>
        protected override bool CanInsertInArtikelNummerEntry()
        {
            // Server without the feature: input is allowed for every user. Server with the
            // feature: input is allowed only for users holding the article number right; without
            // that right it returns false.
            if (UserStateViewModel.UserState.CanServerSupportFeature(FeatureFlags.RoKoArtikelnummerUebernehmen))
            {
                return UserStateViewModel.UserState.HasRight(MobileRechtKey.RollendeKommissionierungArtikelnummerUebernehmen); 
            }

            return true;
        }
    }
}
