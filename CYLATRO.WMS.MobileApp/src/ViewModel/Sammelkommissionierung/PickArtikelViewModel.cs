/*
 * Collective-picking version of the article pick page. It reuses the Kommissionierung
 * PickArtikelViewModel with the collective-picking domain object and decides whether the article
 * number entry accepts input.
 */
#region Usings

using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using KommissionierungViewModel = CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung.PickArtikelViewModel;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public class PickArtikelViewModel : KommissionierungViewModel
    {
        public PickArtikelViewModel(IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IArtikelSpeicherTypeFormatter artikelSpeicherTypeFormatter)
        : base(parameters, sammelkommissionierung, mengeFormatter, applicationController, artikelSpeicherTypeFormatter,
            null, null)
        {
            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));
        }

        #region Properties

        public ISammelkommissionierung Sammelkommissionierung { get; }

        #endregion
        protected override bool CanInsertInArtikelNummerEntry()
        {
            // Input is allowed whenever the server lacks the ArtikelnummerUebernehmen feature,
            // whatever the user's rights. When the server supports it, the result is whatever
            // HasRight returns for the two rights passed: the collective-picking right and the
            // packing-table collective-picking right.
            return

                !UserStateViewModel.UserState.CanServerSupportFeature(FeatureFlags.ArtikelnummerUebernehmen) ||
                UserStateViewModel.UserState.HasRight(MobileRechtKey.SammelkommissionierungArtikelnummerUebernehmen,
                    MobileRechtKey.PacktischSammelkommissionierungArtikelnummerUebernehmen);
        }
    }
}
