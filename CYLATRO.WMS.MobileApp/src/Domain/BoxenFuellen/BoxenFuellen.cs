/*
 * Holds the state of a box-filling pass over one pick list: the loaded data, the article being
 * booked and the box slot filled last. Callers set BoxenFuellenArtikelInfo and then call
 * BoxSelected or FuelleBoxFinished. Each copies that article and the pick list key into its
 * service request and refreshes it. When the fill request succeeds, the handler records the box
 * slot of the matching position, plays a success sound, clears the article and stores the request
 * result as the new data. Storing the result raises OnBoxenFuellenDataChanged. The success handler
 * is attached in the constructor and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
    public sealed class BoxenFuellen
        : DomainModel, IBoxenFuellen, ILoadedArtikelContainer<BoxenFuellenItem>
    {
        private readonly ILocalizationProvider _localizationProvider;

        private readonly ISoundPlayService _soundPlayService;

        public event Action OnBoxenFuellenDataChanged;

        public IFuelleBoxServiceRequest FuelleBoxServiceRequest { get; }

        public ISelectBoxServiceRequest SelectBoxServiceRequest { get; }

        public IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }

        private string _lastFilledBoxId;

        /// <summary>
        /// Set only by the fill success handler, and null there when no loaded position matches the
        /// booked article.
        /// </summary>
        public string LastFilledBoxId
        {
            get => _lastFilledBoxId;
            set => Set(ref _lastFilledBoxId, value);
        }

        private BoxenFuellenDaten _boxenFuellenDaten;
        public BoxenFuellenDaten BoxenFuellenDaten
        {
            get => _boxenFuellenDaten;
            // The event fires on every non-null assignment, even if Set finds the value unchanged,
            // but never when the data is cleared with null.
            set
            {
                Set(ref _boxenFuellenDaten, value);
                if (value != null)
                {
                    OnBoxenFuellenDataChanged?.Invoke();
                }
            }
        }

        private BoxenFuellenArtikelInfo _boxenFuellenArtikelInfo;
        public BoxenFuellenArtikelInfo BoxenFuellenArtikelInfo
        {
            get => _boxenFuellenArtikelInfo;
            set => Set(ref _boxenFuellenArtikelInfo, value);
        }

        public BoxenFuellen([NotNull] ILocalizationProvider localizationProvider, [NotNull] IFuelleBoxServiceRequest fuelleBoxServiceRequest
            ,[NotNull] ISoundPlayService soundPlayService
            , [NotNull] ISelectBoxServiceRequest selectBoxServiceRequest
            , [NotNull] IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest)
        {
            FuelleBoxServiceRequest = fuelleBoxServiceRequest ?? throw new ArgumentNullException(nameof(fuelleBoxServiceRequest));
            SelectBoxServiceRequest = selectBoxServiceRequest ?? throw new ArgumentNullException(nameof(selectBoxServiceRequest));
            DeleteWms2LightServiceRequest = deleteWms2LightServiceRequest ?? throw new ArgumentNullException(nameof(deleteWms2LightServiceRequest));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            _soundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));

            // Detached again in Dispose.
            FuelleBoxServiceRequest.OnSucceeded += FuelleBoxServiceRequest_OnSucceeded;
        }

        protected override void Dispose(bool disposing)
        {
            if (FuelleBoxServiceRequest != null)
            {
                FuelleBoxServiceRequest.OnSucceeded -= FuelleBoxServiceRequest_OnSucceeded;
            }
            base.Dispose(disposing);
        }

        private void FuelleBoxServiceRequest_OnSucceeded()
        {
            // The lookup must run before the article is cleared and the data replaced, because it
            // needs both to find the filled box.
            var item = FindBoxenFuellenItem(BoxenFuellenArtikelInfo);
            LastFilledBoxId = item?.Position?.BoxPlatz?.BoxPlatzId;

            _soundPlayService.PlaySound(SoundPlaySound.Success);
            BoxenFuellenArtikelInfo = null;
            // A non-null result raises OnBoxenFuellenDataChanged through the property setter.
            BoxenFuellenDaten = FuelleBoxServiceRequest.Result;
        }

        public void FuelleBoxFinished()
        {
            // BoxenFuellenDaten is read without a null check, so data must be loaded before this
            // or BoxSelected is called.
            FuelleBoxServiceRequest.ArtikelInfo = BoxenFuellenArtikelInfo;
            FuelleBoxServiceRequest.PicklistenId = BoxenFuellenDaten.PicklisteKey;
            FuelleBoxServiceRequest.Refresh();
        }

        public void BoxSelected()
        {
            SelectBoxServiceRequest.ArtikelInfo = BoxenFuellenArtikelInfo;
            SelectBoxServiceRequest.PicklistenId = BoxenFuellenDaten.PicklisteKey;
            SelectBoxServiceRequest.Refresh();
        }

        /// <summary>
        /// Returns the first position whose article key, Charge and Mhd equal the article's and
        /// whose slot order quantity covers the requested count. For example, Stueckzahl 3 matches
        /// a slot with AuftragMenge 5 but not one with 2. It returns null for a null article, for
        /// missing data or positions, or when nothing matches.
        /// </summary>
        public BoxenFuellenItem FindBoxenFuellenItem(WarenBuchungArtikelInfoWithArtikelKey artikelInfo)
        {
            if (artikelInfo == null)
            {
                return null;
            }
            var position = BoxenFuellenDaten?.Positionen?.FirstOrDefault(p
                => p.Artikel.Key == artikelInfo.Key
                && p.BoxPlatz.AuftragMenge >= artikelInfo.Stueckzahl
                && p.Charge == artikelInfo.Charge
                && p.Mhd == artikelInfo.Mhd);
            if (position == null)
            {
                return null;
            }
            return BoxenFuellenItem.FromBoxenFuellenPosition(position);
        }

        /// <summary>
        /// Does nothing while no data is loaded; otherwise it sends the delete request for the
        /// current pick list.
        /// </summary>
        public void ResetPicklistenSettings()
        {
            if (BoxenFuellenDaten != null)
            {
                DeleteWms2LightServiceRequest.PicklisteId = BoxenFuellenDaten.PicklisteKey;
                DeleteWms2LightServiceRequest.Refresh();
            }
        }

        /// <summary>
        /// Compares article numbers case-insensitively and only checks positions whose slot still
        /// has a positive order quantity. Matches are grouped by article key and Faktor. The first
        /// match creates an item carrying the stored Faktor, and later matches only update its
        /// flags. A null number gives an empty list, but loaded data is required.
        /// </summary>
        public List<BoxenFuellenItem> FindArtikelInLoadedLists(string artikelNummer)
        {
            List<BoxenFuellenItem> result = new List<BoxenFuellenItem>();

            if (artikelNummer == null)
            {
                return result;
            }

            foreach (var position in BoxenFuellenDaten.Positionen.Where(p => p.BoxPlatz.AuftragMenge > 0))
            {
                foreach (var speicher in position.ArtikelSpeicherList.Where(speicher => speicher.Nummer.ToLower() == artikelNummer.ToLower()))
                {
                    BoxenFuellenItem ziel = result.FirstOrDefault(a => a.Key == position.Artikel.Key
                            && MengenUtils.IsMengeEqualTo(a.Faktor, speicher.Faktor));
                    if (ziel == null)
                    {
                        ziel = BoxenFuellenItem.FromBoxenFuellenPosition(position);
                        ziel.Faktor = speicher.Faktor;
                        result.Add(ziel);
                    }
                    else
                    {
                        // Each later match overwrites both flags, so they reflect only the last
                        // compared position. For example, a charge article found in two different
                        // slots with different Charge ends with IsChargenPflicht true.
                        ziel.IsChargenPflicht = ziel.IsChargeArtikel && ziel.Charge != position.Charge && ziel.Position.BoxPlatz.Key != position.BoxPlatz.Key;
                        ziel.IsMhdPflicht = ziel.IsMhdArtikel && ziel.Mhd != position.Mhd && ziel.Position.BoxPlatz.Key != position.BoxPlatz.Key;
                    }
                }
            }

            return result;
        }
    }
}
