/*
 * Runs a mobile stock count (Inventur) on the client: public methods fill the properties of one
 * service request each and call Refresh, and the results come back through OnSucceeded handlers
 * that update Inventur, LagerPlatz and ArtikelList and then raise events for the UI. The order of
 * use is: assigning Inventur sends the start request, SelectLagerPlatz or AddLagerplatz loads one
 * storage place, AddArtikel and DeleteArtikel edit the counted entries locally, and SaveArtikel
 * sends them. SetInventurGezaehlt, AbortInventur and BucheInventur close the count. ArtikelList
 * and SelectedArtikel are shared between the edit methods and the save handler, so access to them
 * is guarded by _lockObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    /// <summary>
    /// Holds the state of one running count and serves as its own ILoadedArtikelContainer, which
    /// LoadedArtikelContainer returns, so article lookups go through FindArtikelInLoadedLists.
    /// </summary>
    public sealed class InventurDomain : DomainModel, IInventurDomain, ILoadedArtikelContainer<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel>
    {
        private readonly ILocalizationProvider _localizationProvider;
        private readonly ITextBroadcastService _textBroadcastService;
        private readonly ITextToSpeechFormatter _textToSpeechFormatter;
        /// <summary>
        /// Used only to decide whether an AutoStore booking is attached (HasPortId) and to fill in
        /// its PortId and BinId.
        /// </summary>
        private readonly IAutoStoreState _autoStoreState;
        private readonly IUserState _userState;
        private readonly IMengeFormatter _mengeFormatter;

        private CYLATRO.WMS.MobileApp.Model.Inventur.Inventur _inventur;
        private CYLATRO.WMS.MobileApp.Model.Inventur.LagerPlatzInventurDaten _lagerPlatz;
        private ArtikelInventur _selectedArtikel;

        /// <summary>
        /// Guards ArtikelList and SelectedArtikel. The locked methods call each other, for example
        /// AddArtikel, InsertArtikel, AddMengeToArtikel, FindArtikel; a C# lock is reentrant on the
        /// same thread, so this nesting does not deadlock.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// The argument is true when a save brought the remaining places from above zero to zero,
        /// and it is always true after a successful abort.
        /// </summary>
        public event Action<bool> OnCountArtikelDone;
        public event Action OnVerbliebenePlaetzeChanged;
        public event Action OnInventurStarted;
        public event Action OnLagerplatzSelected;
        public event Action OnInventurSetGezaehlt;
        public event Action OnInventurGebucht;
        public event Action OnFinishInventur;

        /// <summary>
        /// A settable delegate rather than an event, so only one handler is kept. It is invoked
        /// with the finished Inventur and false after SetInventurGezaehlt succeeds, before Inventur
        /// is cleared.
        /// </summary>
        public Action<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur,bool> OnInventurBuchen { get; set; }

        public ISaveArtikelServiceRequest SaveArtikelServiceRequest { get; }

        public ObservableRangeCollection<ArtikelInventur> ArtikelList { get; }
        /// <summary>
        /// Set to false by every local edit and set to true when a save result reports no error
        /// articles.
        /// </summary>
        public bool AllChangesSaved { get; set; }

        public IStartInventurServiceRequest StartInventurServiceRequest { get; }
        public ISelectLagerPlatzServiceRequest SelectLagerPlatzServiceRequest { get; }
        public ISetInventurGezaehltServiceRequest SetInventurGezaehltServiceRequest { get; }
        public IBucheInventurServiceRequest BucheInventurServiceRequest { get; }
        public IAbortInventurServiceRequest AbortInventurServiceRequest { get; }
        public IAddLagerplatzToInventurServiceRequest AddLagerplatzToInventurServiceRequest { get; }

        /// <summary>
        /// Only selects the purpose of the next AutoStore bin request in
        /// CreateAutostoreWarenBuchung.
        /// </summary>
        public bool IsPermanentInventur { get; set; }

        public CYLATRO.WMS.MobileApp.Model.Inventur.Inventur Inventur
        {
            get => _inventur;
            set
            {
                // Assigning a count immediately sends the start request for it; assigning null
                // makes StartInventur return without a request.
                Set(ref _inventur, value);
                StartInventur();
            }
        }

        public CYLATRO.WMS.MobileApp.Model.Inventur.LagerPlatzInventurDaten LagerPlatz
        {
            get => _lagerPlatz;
            set
            {
                Set(ref _lagerPlatz, value);
                // Only a non-null place raises OnLagerplatzSelected; clearing the place is silent.
                if (value != null)
                {
                    OnLagerplatzSelected?.Invoke();
                }
            }
        }

        public ILoadedArtikelContainer<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel> LoadedArtikelContainer => this;

        public ArtikelInventur SelectedArtikel
        {
            get { lock (_lockObject) { return _selectedArtikel; } }
            set { lock (_lockObject) { Set(ref _selectedArtikel, value); } }
        }

        /// <summary>
        /// Filled from the start result; FindArtikelInLoadedLists reads its MhdOrChargeArtikel
        /// list.
        /// </summary>
        private InventurDaten InventurDaten { get; set; }

        public InventurDomain(
            [NotNull] IStartInventurServiceRequest startInventurServiceRequest,
            [NotNull] ISelectLagerPlatzServiceRequest selectLagerPlatzServiceRequest,
            [NotNull] ISaveArtikelServiceRequest saveArtikelServiceRequest,
            [NotNull] ISetInventurGezaehltServiceRequest setInventurGezaehltServiceRequest,
            [NotNull] IBucheInventurServiceRequest bucheInventurServiceRequest,
            [NotNull] IAbortInventurServiceRequest abortInventurServiceRequest,
            [NotNull] IAddLagerplatzToInventurServiceRequest addLagerplatzToInventurServiceRequest,
            [NotNull] ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            ITextToSpeechFormatter textToSpeechFormatter,
            IAutoStoreState autoStoreState,
            IMengeFormatter mengeFormatter,
            IUserState userState)
        {
            // Every dependency is checked here, including the ones that carry no NotNull
            // attribute.
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            _textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            _textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
            _autoStoreState = autoStoreState ?? throw new ArgumentNullException(nameof(autoStoreState));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            _userState = userState ?? throw new ArgumentNullException(nameof(userState));
            StartInventurServiceRequest = startInventurServiceRequest ?? throw new ArgumentNullException(nameof(startInventurServiceRequest));
            SelectLagerPlatzServiceRequest = selectLagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(selectLagerPlatzServiceRequest));
            SaveArtikelServiceRequest = saveArtikelServiceRequest ?? throw new ArgumentNullException(nameof(saveArtikelServiceRequest));
            SetInventurGezaehltServiceRequest = setInventurGezaehltServiceRequest ?? throw new ArgumentNullException(nameof(setInventurGezaehltServiceRequest));
            BucheInventurServiceRequest = bucheInventurServiceRequest ?? throw new ArgumentNullException(nameof(bucheInventurServiceRequest));
            AbortInventurServiceRequest = abortInventurServiceRequest ?? throw new ArgumentNullException(nameof(abortInventurServiceRequest));
            AddLagerplatzToInventurServiceRequest = addLagerplatzToInventurServiceRequest ?? throw new ArgumentNullException(nameof(addLagerplatzToInventurServiceRequest));
            ArtikelList = new ObservableRangeCollection<ArtikelInventur>();
            // Each handler subscribed here is removed again in Dispose; the two lists must stay in
            // sync.
            StartInventurServiceRequest.OnSucceeded += StartInventurServiceRequest_OnSucceeded;
            SelectLagerPlatzServiceRequest.OnSucceeded += SelectLagerPlatzServiceRequest_OnSucceeded;
            SaveArtikelServiceRequest.OnSucceeded += SaveArtikelServiceRequest_OnSucceeded;
            SetInventurGezaehltServiceRequest.OnSucceeded += SetInventurGezaehltServiceRequest_OnSucceeded;
            BucheInventurServiceRequest.OnSucceeded += BucheInventurServiceRequest_OnSucceeded;
            AbortInventurServiceRequest.OnSucceeded += AbortInventurServiceRequest_OnSucceeded;
            AbortInventurServiceRequest.OnThrewException += AbortInventurServiceRequest_OnThrewException;
            AddLagerplatzToInventurServiceRequest.OnSucceeded += AddLagerplatzToInventurServiceRequest_OnSucceeded;
        }

        public void AddLagerplatz()
        {
            // Reuses the place name last set through SelectLagerPlatz, so that call must come
            // first, and _inventur must already be set.
            AddLagerplatzToInventurServiceRequest.InventurId = _inventur.Key;
            AddLagerplatzToInventurServiceRequest.LagerPlatzName = SelectLagerPlatzServiceRequest.LagerPlatzName;
            AddLagerplatzToInventurServiceRequest.Refresh();
        }

        public void SetNewInventurDaten(CYLATRO.WMS.MobileApp.Model.Inventur.LagerPlatzInventurDaten newDaten, bool clearArtikelList = true)
        {
            // With clearArtikelList the list is emptied first, so the merge below keeps no local
            // uncounted entries and the result holds only the server's counted entries.
            if (clearArtikelList)
            {
                ArtikelList.Clear();
                SelectedArtikel = null;
            }
            SetArtikelListWithGezaehlteArtikel(newDaten.GezaehlteArtikelAufPlatz);
            // Assigned after the list is built, so handlers of OnLagerplatzSelected already see
            // the new articles.
            LagerPlatz = newDaten;
        }

        protected override void Dispose(bool disposing)
        {
            StartInventurServiceRequest.OnSucceeded -= StartInventurServiceRequest_OnSucceeded;
            SelectLagerPlatzServiceRequest.OnSucceeded -= SelectLagerPlatzServiceRequest_OnSucceeded;
            SaveArtikelServiceRequest.OnSucceeded -= SaveArtikelServiceRequest_OnSucceeded;
            SetInventurGezaehltServiceRequest.OnSucceeded -= SetInventurGezaehltServiceRequest_OnSucceeded;
            BucheInventurServiceRequest.OnSucceeded -= BucheInventurServiceRequest_OnSucceeded;
            AbortInventurServiceRequest.OnSucceeded -= AbortInventurServiceRequest_OnSucceeded;
            AbortInventurServiceRequest.OnThrewException -= AbortInventurServiceRequest_OnThrewException;
            AddLagerplatzToInventurServiceRequest.OnSucceeded -= AddLagerplatzToInventurServiceRequest_OnSucceeded;
            base.Dispose(disposing);
        }

        private InventurBuchung CreateInventurBuchung(bool isEmpty = false)
        {
            // An empty booking marks the place as empty; otherwise only entries for which
            // ArtikelInvGezaehlt() returns true are sent.
            return new InventurBuchung
            {
                ArtikelList = isEmpty ? new List<ArtikelInventur>() :  ArtikelList.Where(a => a.ArtikelInvGezaehlt()).ToList(),
                AutoStoreWarenBuchung = CreateAutostoreWarenBuchung()
            };
        }

        private void StartInventur()
        {
            if (Inventur == null)
            {
                return;
            }
            StartInventurServiceRequest.InventurId = Inventur.Key;
            StartInventurServiceRequest.Refresh();
        }

        private void StartInventurServiceRequest_OnSucceeded()
        {
            // A freshly started count has no place selected yet, so any previous place is dropped
            // before OnInventurStarted fires.
            InventurDaten = StartInventurServiceRequest.Result;
            LagerPlatz = null;
            OnInventurStarted?.Invoke();
        }
        
        private void SelectLagerPlatzServiceRequest_OnSucceeded()
        {
            SetNewInventurDaten(SelectLagerPlatzServiceRequest.Result);
        }

        private void AddLagerplatzToInventurServiceRequest_OnSucceeded()
        {
            SetNewInventurDaten(AddLagerplatzToInventurServiceRequest.Result);
        }

        private void UpdateArtikel(ArtikelInventur referenceArtikel, WarenBuchungArtikelInfoWithArtikelKey artikelWithUpdatedData)
        {
            // Overwrites the counted quantity instead of adding to it. Batch and MHD fields are
            // taken from the new data only for charge/MHD entries without an expected quantity
            // (MengeSoll <= 0), so entries the server expected keep their identity. The reset
            // notification is needed because only item properties change, not the collection.
            lock (_lockObject)
            {
                if (!ArtikelList.Contains(referenceArtikel))
                {
                    throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));
                }
    
                if (referenceArtikel.IsChargeOrMhdArtikel() && referenceArtikel.MengeSoll <= 0M)
                {
                    referenceArtikel.ChargeNummer = artikelWithUpdatedData.Charge;
                    referenceArtikel.Mhd = artikelWithUpdatedData.Mhd;
                    referenceArtikel.SubsetDimensionen = artikelWithUpdatedData.SubsetDimensionen;
                    referenceArtikel.SubsetValues = artikelWithUpdatedData.SubsetValues;
                }
                referenceArtikel.InvGezaehlt = true;
                referenceArtikel.MengeAktuell = artikelWithUpdatedData.Stueckzahl;
   
                ArtikelList.NotifyCollectionReset();
            }
        }

        private void InsertArtikel(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // A scan that matches an existing entry adds to its quantity; any other scan creates a
            // new entry.
            lock (_lockObject)
            {
                if (ContainsArtikel(buchungArtikel))
                {
                    AddMengeToArtikel(buchungArtikel);
                }
                else
                {
                    InsertArtikelList(buchungArtikel);
                }
            }
        }
        private void AddMengeToArtikel(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            lock (_lockObject)
            {
                var artikel = FindArtikel(buchungArtikel);
                // For example, an entry with MengeAktuell 3 and a scan of 2 gives 5; the entry
                // then moves to the top of the list.
                artikel.MengeAktuell += buchungArtikel.ArtikelInfo.Stueckzahl;
                ReorderList(artikel);
                artikel.InvGezaehlt = true;
            }
        }

        private ArtikelInventur FindArtikel(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            lock (_lockObject)
            {
                // Throws when nothing matches; it is only reached after ContainsArtikel has
                // returned true.
                var artikel = ArtikelList.FirstOrDefault(a => EqualsWarenBuchungArtikel(a, buchungArtikel));
                if (artikel == null)
                {
                    throw new ArgumentException("Artikel not in list", nameof(buchungArtikel));
                }

                return artikel;
            }
        }

        private bool ContainsArtikel(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            lock (_lockObject)
            {
                return ArtikelList.Any(a => EqualsWarenBuchungArtikel(a, buchungArtikel));
            }
        }

        private bool EqualsWarenBuchungArtikel(ArtikelInventur artikel,
            WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> other)
        {
            // Decides whether a scan belongs to an existing entry. Keys must be equal, and entries
            // with Key 0 must also match by name. A null charge and an empty charge count as
            // equal, so do a null and an empty SubsetDimensionen, while Mhd must match exactly.
            // For example, charge null against "" matches, but "A" against "" does not.
            // SubsetValues are not compared.
            if (other == null)
            {
                return false;
            }

            if (artikel.Key != other.Artikel.Key
                || (artikel.Key == 0 && artikel.Name != other.Artikel.Name))
            {
                return false;
            }

            if (artikel.ChargeNummer != other.ArtikelInfo.Charge)
            {
                if (!string.IsNullOrEmpty(artikel.ChargeNummer) || !string.IsNullOrEmpty(other.ArtikelInfo.Charge))
                {
                    return false;
                }
            }

            if (artikel.Mhd != other.ArtikelInfo.Mhd)
            {
                return false;
            }

            if (artikel.SubsetDimensionen != other.ArtikelInfo.SubsetDimensionen)
            {
                if (!string.IsNullOrEmpty(artikel.SubsetDimensionen) || !string.IsNullOrEmpty(other.ArtikelInfo.SubsetDimensionen))
                {
                    return false;
                }
            }

            return true;
        }

        private void SetArtikelListWithGezaehlteArtikel(List<ArtikelInventur> gezaehlteArtikelAufPlatz, List<ArtikelInventur> errorArtikel = null)
        {
            // Builds the new list in this order: error articles first, then the local uncounted
            // entries, but only when the server list is null or fully counted (All is also true
            // for an empty list), and then the server's counted entries. The whole list is
            // replaced in one range operation.
            lock (_lockObject)
            {
                var newList = new List<ArtikelInventur>();
                if (errorArtikel?.Count > 0)
                {
                    newList.AddRange(errorArtikel);
                }

                if (gezaehlteArtikelAufPlatz == null || gezaehlteArtikelAufPlatz.All(a => a.InvGezaehlt))
                {
                    foreach (var artikelInventur in ArtikelList.Where(a => a.ArtikelInvGezaehlt()==false))
                    {
                        AddArtikelInventurToList(artikelInventur, newList);
                    }
                }

                if (gezaehlteArtikelAufPlatz?.Count > 0)
                {
                    foreach (var artikelInventur in gezaehlteArtikelAufPlatz)
                    {
                        AddArtikelInventurToList(artikelInventur, newList);
                    }
                }

                ArtikelList.ReplaceRange(newList);
            }
        }

        private void SaveArtikelServiceRequest_OnSucceeded()
        {
            // Runs under the lock because it replaces ArtikelList, which the edit methods also
            // change.
            lock (_lockObject)
            {
                var result = SaveArtikelServiceRequest?.Result;
                if (result == null)
                {
                    return;
                }

                if (result.ErrorArtikel.Count == 0)
                {
                    AllChangesSaved = true;
                }
                // The success path runs only when the save was marked done and had no errors. A
                // save that is not done also ends in the else branch, so its result rebuilds the
                // list.
                if (SaveArtikelServiceRequest.Done && result.ErrorArtikel.Count == 0)
                {
                    // Sums the counted quantities of the saved place; a null list gives 0.
                    var anzahlFormat = _mengeFormatter.FormatMenge(result.GezaehlteArtikelAufPlatz?.Sum(a => a.MengeAktuell) ?? 0);
                    // True only on the step from remaining places to none. For example, 1 then 0
                    // gives true, and 0 then 0 gives false. With Inventur null the lifted
                    // comparison null > 0 is false.
                    var inventurPlaetzeChanged = Inventur?.VerbliebeneElemente > 0 && result.VerbliebenePlaetze == 0;
                    if (Inventur != null)
                    {
                        Inventur.VerbliebeneElemente = result.VerbliebenePlaetze;
                    }

                    var lagerPlatz = LagerPlatz;
                    // When the result belongs to a different place than the current LagerPlatz,
                    // the current place's name is announced.
                    var name = lagerPlatz != null && result.WarenLagerPlatzKey != lagerPlatz.WarenLagerPlatzKey
                        ? lagerPlatz.WarenLagerPlatzName
                        : result.WarenLagerPlatzName;

                    // The same localized text is built twice: once for display, and once with the
                    // place name formatted for speech output.
                    _textBroadcastService.Broadcast(TextBroadcastType.Positive,
                        _localizationProvider.Localize("Inventur_Gezaehlt_Toast", name, anzahlFormat),
                        _localizationProvider.Localize("Inventur_Gezaehlt_Toast", _textToSpeechFormatter.FormatLagerplatz(name), anzahlFormat));
                    OnVerbliebenePlaetzeChanged?.Invoke();
                    OnCountArtikelDone?.Invoke(inventurPlaetzeChanged);
                }
                else
                {
                    SetArtikelListWithGezaehlteArtikel(result.GezaehlteArtikelAufPlatz, result.ErrorArtikel);
                }
            }
        }

        private void SetInventurGezaehltServiceRequest_OnSucceeded()
        {
            // The callback gets the count before it is cleared. Setting Inventur to null sends no
            // start request.
            OnInventurBuchen?.Invoke(Inventur, false);
            Inventur = null;
            InventurDaten = null;
            LagerPlatz = null;
            OnInventurSetGezaehlt?.Invoke();
        }

        private void BucheInventurServiceRequest_OnSucceeded()
        {
            OnInventurGebucht?.Invoke();
        }

        private void AbortInventurServiceRequest_OnSucceeded()
        {
            // A null result is ignored. Otherwise the remaining count is updated, the place is
            // dropped, and completion is reported with true.
            var result = AbortInventurServiceRequest.Result;
            if (result != null)
            {
                Inventur.VerbliebeneElemente = result.VerbliebeneElemente;
                LagerPlatz = null;
                OnVerbliebenePlaetzeChanged?.Invoke();
                OnCountArtikelDone?.Invoke(true);
            }
        }

        private void AbortInventurServiceRequest_OnThrewException(Exception obj)
        {
            // The exact type is compared, so subclasses of NotFoundException do not match. In that
            // case the count is treated as deleted and all state is cleared as after marking it
            // counted. Other exceptions are not handled here.
            if (obj.GetType() == typeof(NotFoundException))
            {
                _textBroadcastService.Broadcast(TextBroadcastType.Positive, _localizationProvider.Localize("Inventur_AbortInventur_Deleted"));
                Inventur = null;
                InventurDaten = null;
                LagerPlatz = null;
                OnFinishInventur?.Invoke();
                OnInventurSetGezaehlt?.Invoke();
            }
        }

        private void AddArtikelInventurToList(ArtikelInventur artikelInventur, List<ArtikelInventur> newList)
        {
            // Keeps variants of one article together. For example, in [A1, B, A2] a new charge
            // entry A3 is inserted at index 3, directly after A2. Without a same-key entry,
            // IndexOf of the null result gives -1 and the entry is appended.
            if (artikelInventur.IsChargeOrMhdArtikel())
            {
                var lastIndex = newList.IndexOf(newList.LastOrDefault(a => a.Key == artikelInventur.Key));
                if (lastIndex >= 0)
                {
                    newList.Insert(lastIndex + 1, artikelInventur);
                    return;
                }
            }

            newList.Add(artikelInventur);
        }

        private void InsertArtikelList(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // A new charge/MHD entry is built with the first entry of the same key as template.
            // ReorderList then inserts it, because Remove on an item not in the list does nothing
            // and the item is still placed into the group.
            if (buchungArtikel.Artikel.IsChargeOrMhdArtikel())
            {
                var newArtikel = ArtikelInventur.FromWarenBuchungArtikel(buchungArtikel, ArtikelList.FirstOrDefault(a => a.Key == buchungArtikel.Artikel.Key));
                ReorderList(newArtikel);
                return;
            }

            var artikelInventur = ArtikelInventur.FromWarenBuchungArtikel(buchungArtikel, null);
            // Plain articles go to the top so that the latest scan is visible first.
            ArtikelList.Insert(0, artikelInventur);
        }

        /// <summary>
        /// moves modified items on top
        /// </summary>
        /// <param name="buchungArtikel">modified item</param>
        private void ReorderList(ArtikelInventur buchungArtikel)
        {
            // Puts the item's key group at the top of the list, with the item first in the group,
            // or second when the group's first other entry is the default MHD/charge entry. For
            // example, [B, A0 (default), A1] with A1 modified gives [A0, A1, B]. Callers hold the
            // lock.
            var temp = ArtikelList.Where(a => a.Key == buchungArtikel.Key).ToList();
            temp.Remove(buchungArtikel);

            var index = temp.FirstOrDefault()?.IsDefaultMhdChargeArtikel() == true ? 1 : 0;
            temp.Insert(index, buchungArtikel);
            temp.AddRange(ArtikelList.Where(a => a.Key != buchungArtikel.Key));
            ArtikelList.ReplaceRange(temp);
        }

        private AutoStoreWarenBuchung CreateAutostoreWarenBuchung()
        {
            // Without a port, no AutoStore booking is attached. Without a known bin, BinId is 0.
            if (!_autoStoreState.HasPortId)
            {
                return null;
            }

            var autoStoreWarenBuchung = new AutoStoreWarenBuchung
            {
                CloseBinOptions = new AutoStoreCloseBinOptions(),
                NextBinOptions = new AutoStoreRequestBinOptions
                {
                    Purpose = IsPermanentInventur ? AutoStoreRequestBinPurpose.PermanenteInventur : AutoStoreRequestBinPurpose.Inventur
                },
                PortId = _autoStoreState.PortId,
                BinId = _autoStoreState.PortState?.Bin?.BinId ?? 0
            };
            return autoStoreWarenBuchung;
        }

        public void SelectLagerPlatz(string lagerPlatzName)
        {
            // Inventur must be set; the result handler replaces the article list.
            SelectLagerPlatzServiceRequest.InventurId = Inventur.Key;
            SelectLagerPlatzServiceRequest.LagerPlatzName = lagerPlatzName;
            SelectLagerPlatzServiceRequest.Refresh();
        }

        public void AddArtikel(WarenBuchungArtikel<Model.Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // With an article selected, a zero quantity deletes that entry and any other quantity
            // overwrites it; without a selection, the scan is merged or inserted. Either way the
            // selection is cleared afterwards.
            lock (_lockObject)
            {
                AllChangesSaved = false;
                if (SelectedArtikel != null)
                {
                    if (buchungArtikel.ArtikelInfo.Stueckzahl.IsZero())
                    {
                        DeleteArtikel(SelectedArtikel);
                    }
                    else
                    {
                        UpdateArtikel(SelectedArtikel, buchungArtikel.ArtikelInfo);
                    }
                }
                else
                {
                    InsertArtikel(buchungArtikel);
                }

                SelectedArtikel = null;
            }
        }

        public void DeleteArtikel(ArtikelInventur buchungArtikel)
        {
            lock (_lockObject)
            {
                // An entry that is not found, or the default MHD/charge entry, affects the whole
                // key group. Expected or default entries are reset to 0 and the others are
                // removed. For example, [A0 default, Soll 5; A1, Soll 0] sets A0 to 0 and removes
                // A1.
                var existingArtikel = ArtikelList.FirstOrDefault(a => Equals(a, buchungArtikel));
                AllChangesSaved = false;
                if (existingArtikel == null || existingArtikel.IsDefaultMhdChargeArtikel())
                {
                    var artikelList = ArtikelList.Where(a => a.Key == buchungArtikel.Key).ToList();
                    artikelList.Where(a => a.MengeSoll > 0 || a.IsDefaultMhdChargeArtikel()).ToList()
                        .ForEach(a => a.MengeAktuell = 0);
                    var artikelToRemove = artikelList.Where(a => a.MengeSoll <= 0 && !a.IsDefaultMhdChargeArtikel()).ToList();
                    if (artikelToRemove.Count > 0)
                    {
                        ArtikelList.RemoveRange(artikelToRemove, System.Collections.Specialized.NotifyCollectionChangedAction.Remove);
                    }
                    else
                    {
                        ArtikelList.NotifyCollectionReset();
                    }

                    return;
                }

                // Entries with a negative expected quantity, and charge/MHD entries added during
                // this count, are removed. A known entry stays in the list with quantity 0 and a
                // warning, so its count can still be sent.
                if (existingArtikel.MengeSoll < 0
                    || (existingArtikel.MengeSoll == 0M && existingArtikel.IsChargeOrMhdArtikel() && !existingArtikel.IsDefaultMhdChargeArtikel()))
                {
                    // delete artikel with negative menge, or
                    // remove charge or MHD artikel from newly added inventur
                    ArtikelList.Remove(existingArtikel);
                }
                else
                {
                    // delete von bekannten artikel
                    _textBroadcastService.Broadcast(TextBroadcastType.Negative,
                        _localizationProvider.Localize("Inventur_DeleteExistingArtikel"));
                    existingArtikel.MengeAktuell = 0;
                    ArtikelList.NotifyCollectionReset();
                }
            }
        }

        public void SaveArtikel(bool done)
        {
            lock (_lockObject)
            {
                // Without a count and a place there is nothing to save, so the call does nothing.
                // Only a save with done set triggers the announcement in the handler.
                if (Inventur == null || LagerPlatz == null)
                {
                    return;
                }

                SelectedArtikel = null;
                SaveArtikelServiceRequest.InventurId = Inventur.Key;
                SaveArtikelServiceRequest.LagerPlatzId = LagerPlatz.WarenLagerPlatzKey;
                SaveArtikelServiceRequest.Done = done;
                SaveArtikelServiceRequest.InventurBuchung = CreateInventurBuchung();
                SaveArtikelServiceRequest.Refresh();
            }
        }

        public void LagerPlatzEmpty(WarenLagerPlatz lagerPlatz)
        {
            // Reports the given place as empty by sending an empty article list with done set. The
            // place key comes from the argument, not from LagerPlatz. Inventur must be set.
            SaveArtikelServiceRequest.InventurId = Inventur.Key;
            SaveArtikelServiceRequest.LagerPlatzId = lagerPlatz.Key;
            SaveArtikelServiceRequest.Done = true;
            SaveArtikelServiceRequest.InventurBuchung = CreateInventurBuchung(true);
            SaveArtikelServiceRequest.Refresh();
        }

        public void SetInventurGezaehlt()
        {
            // On success, OnInventurBuchen receives the count and all count state is cleared.
            SetInventurGezaehltServiceRequest.InventurId = _inventur.Key;
            SetInventurGezaehltServiceRequest.Refresh();
        }

        public void BucheInventur(int inventurId)
        {
            // Takes the id as a parameter, so it can be called after Inventur has been cleared.
            BucheInventurServiceRequest.InventurId = inventurId;
            BucheInventurServiceRequest.Refresh();
        }

        public void AbortInventur()
        {
            // Sends the AutoStore booking along when a port exists, so the bin can be closed.
            AbortInventurServiceRequest.InventurId = _inventur.Key;
            AbortInventurServiceRequest.AutoStoreWarenBuchung = CreateAutostoreWarenBuchung();
            AbortInventurServiceRequest.Refresh();
        }

        public List<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var foundArtikel = new List<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel>();
            // Returns an empty list for a null number and when the user's options disable
            // preloading.
            if (artikelNummer == null || (_userState?.Options?.IstMobileInventurOhneVorladen ?? false))
            {
                return foundArtikel;
            }

            if (InventurDaten?.MhdOrChargeArtikel is { } mhdList)
            {
                // Matches the number case-insensitively through ToLower. Each match becomes an
                // Artikel whose Name is the searched number; a Faktor that is not positive becomes
                // 1.
                foreach (var mhdArtikel in mhdList?.Where(a => a.Nummer.ToLower().Equals(artikelNummer.ToLower())))
                {
                    var artikel = new CYLATRO.WMS.MobileApp.Model.Artikel.Artikel
                    {
                        Key = mhdArtikel.Key,
                        Name = artikelNummer,
                        IsMhdArtikel = mhdArtikel.IsMhdArtikel,
                        IsChargeArtikel = mhdArtikel.IsChargeArtikel,
                        IsTeilmengenArtikel = mhdArtikel.IsTeilmengenArtikel,
                        Faktor = mhdArtikel.Faktor > default(decimal) ? mhdArtikel.Faktor : 1,
                        IsTeilbar = true
                    };
                    foundArtikel.Add(artikel);
                }
            }

            // When nothing matches, one standard article without a Key is returned. Its Key stays
            // 0, so EqualsWarenBuchungArtikel matches such entries by name.
            if (foundArtikel.Count == 0)
            {
                var standardartikel = new CYLATRO.WMS.MobileApp.Model.Artikel.Artikel
                {
                    Name = artikelNummer,
                    Faktor = 1,
                    IsTeilbar = true
                };
                foundArtikel.Add(standardartikel);
            }

            return foundArtikel;
        }
    }
}
