/*
 * Keeps the list of articles being booked, newest first, and routes each change through the
 * overridable CheckArtikel hook. Public methods work out the quantity a change would produce and
 * pass it to CheckArtikel together with a continuation. The private *Internal methods make the
 * actual change only when that continuation runs, and the base hook runs it at once. Index 0 is
 * the article in process, so inserting or moving an entry to the top changes which one that is.
 * Server replies refer to entries by list index, and the protected helpers use those indexes to
 * set error texts and remove booked entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class ArtikelListDomain<TArtikel, TArtikelInfo> : DomainModel, IArtikelListDomain<TArtikel, TArtikelInfo>
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private readonly ILocalizationProvider _localizationProvider;
       
        public ArtikelListDomain(ILocalizationProvider localizationProvider)
        {
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            
            Artikel = new ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>>();
        }

        public event Action OnArtikelSelected;
        public event Action<decimal, WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnMengeChanged;

        public ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>> Artikel { get; }

        /// <summary>
        /// The first entry, or null when the list is empty. New and merged entries go to index 0,
        /// so this is the entry touched last.
        /// </summary>
        public WarenBuchungArtikel<TArtikel, TArtikelInfo> ArtikelInProcess
        {
            get
            {
                return Artikel.FirstOrDefault();
            }
        }

        /// <summary>
        /// Hook for validating the resulting quantity of an article before a change. The change
        /// happens only when continueAction is invoked. The base runs it right away, so without an
        /// override every change is applied as given.
        /// </summary>
        protected virtual void CheckArtikel(decimal neueMenge, TArtikel artikel, Action continueAction)
        {
            continueAction();
        }

        protected void SetErrorTextToArticlesWithErrors(List<ArtikelError> fehlerBeiArtikelEingabe)
        {
            if (fehlerBeiArtikelEingabe == null)
            {
                return;
            }

            // ListIndex refers to positions in Artikel, and entries at or past Count are skipped.
            // The resource key is localized, with the server's text as the fallback.
            foreach (var error in fehlerBeiArtikelEingabe)
            {
                if (error.ListIndex < Artikel.Count)
                {
                    Artikel[error.ListIndex].ErrorText = _localizationProvider.LocalizeServerWithDefault(error.ErrorRessource, error.ErrorText);
                }
            }
        }

        protected void DeleteArticlesWithEinlagerungSuccessful(List<EinlagerungSuccesfull> erfolgreichGebucht)
        {
            // Matching entries are collected before any removal, because removing while reading by
            // index shifts the later entries. With [A, B, C] and successes at 0 and 1, deleting A
            // first would make index 1 pick C.
            var verbucheteArtikel = new List<WarenBuchungArtikel<TArtikel, TArtikelInfo>>();
            if (erfolgreichGebucht != null)
            {
                foreach (var eintraegeNachEinlagerung in erfolgreichGebucht)
                {
                    if (eintraegeNachEinlagerung.ListIndex < Artikel.Count)
                    {
                        var eintrag = Artikel[eintraegeNachEinlagerung.ListIndex];

                        verbucheteArtikel.Add(eintrag);
                    }
                }
            }
            
            foreach (var eintrag in verbucheteArtikel)
            {
                DeleteArtikelInternal(eintrag);
            }
        }
        
        protected virtual void ArtikelSelected()
        {
            OnArtikelSelected?.Invoke();
        }

        private void SetFirstArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Replaces the whole list with this one entry, then raises OnArtikelSelected.
            Artikel.Clear();
            AddArtikelInternal(buchungArtikel);
            ArtikelSelected();
        }

        private void AddArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Newest entries go to the top, which makes them ArtikelInProcess.
            Artikel.Insert(0, buchungArtikel);
        }

        private void UpdateArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData)
        {
            if (!Artikel.Contains(referenceArtikel))
            {
                throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));
            }

            // Only Charge, Mhd and Stueckzahl are copied. The existing instance stays in the list,
            // so its position and its other data are kept.
            referenceArtikel.ArtikelInfo.Charge = artikelWithUpdatedData.ArtikelInfo.Charge;
            referenceArtikel.ArtikelInfo.Mhd = artikelWithUpdatedData.ArtikelInfo.Mhd;
            referenceArtikel.ArtikelInfo.Stueckzahl = artikelWithUpdatedData.ArtikelInfo.Stueckzahl;
        }

        private void DeleteArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Matches with EqualsWarenBuchungArtikel rather than by instance and removes only the
            // first match. No match is ignored.
            var artikelInList = Artikel.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
            if (artikelInList != null)
            {
                Artikel.Remove(artikelInList);
            }
        }

        private void AddMengeToArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var artikelInList = FindArtikelInList(buchungArtikel);

            // Example: the entry holds 5 and the booking brings 3, so the entry becomes 8 and
            // moves to index 0. OnMengeChanged then gets 8 together with the incoming booking, not
            // the list entry.
            artikelInList.ArtikelInfo.Stueckzahl += buchungArtikel.ArtikelInfo.Stueckzahl;
            
            MoveBuchungArtikelToTop(artikelInList);

            OnMengeChanged?.Invoke(artikelInList.ArtikelInfo.Stueckzahl, buchungArtikel);

            // Serial numbers are appended only when both infos carry them.
            if (artikelInList.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer inListSerialNumbers
                && buchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer bookingSerialNumbers)
            {
                foreach (var seriennummer in bookingSerialNumbers.Seriennummern)
                {
                    inListSerialNumbers.Seriennummern.Add(seriennummer);
                }
            }
        }

        private void MoveBuchungArtikelToTop(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var indexInList = Artikel.IndexOf(buchungArtikel);
            // -1 (not found) and 0 (already on top) leave the list as it is.
            if (indexInList < 1)
            {
                return;
            }

            Artikel.Move(indexInList, 0);
        }

        private WarenBuchungArtikel<TArtikel, TArtikelInfo> FindArtikelInList(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var artikelInList = Artikel.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
            if (artikelInList == null)
            {
                throw new ArgumentException("Artikel not in list", nameof(buchungArtikel));
            }

            return artikelInList;
        }

        public virtual void SetFirstArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            CheckArtikel(buchungArtikel.ArtikelInfo.Stueckzahl, buchungArtikel.Artikel, () => { SetFirstArtikelInternal(buchungArtikel); });
        }

        public void AddArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            CheckArtikel(buchungArtikel.ArtikelInfo.Stueckzahl, buchungArtikel.Artikel, () => { AddArtikelInternal(buchungArtikel); });
        }

        public void UpdateArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData, Action continueAction = null)
        {
            // Checked before the hook so a missing reference fails at once. UpdateArtikelInternal
            // checks again because the continuation runs whenever the hook invokes it.
            if (!Artikel.Contains(referenceArtikel))
            {
                throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));
            }

            // The hook sees the new quantity but the reference's article. continueAction runs only
            // after the update.
            CheckArtikel(artikelWithUpdatedData.ArtikelInfo.Stueckzahl, referenceArtikel.Artikel, () => { UpdateArtikelInternal(referenceArtikel, artikelWithUpdatedData); continueAction?.Invoke(); });
        }

        public void DeleteArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            DeleteArtikelInternal(buchungArtikel);
        }

        public bool ContainsArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            return Artikel.Any(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
        }

        public bool ContainsArtikel(TArtikel artikel)
        {
            // Matches on the article alone, so any entry of it counts whatever its other data. The
            // overload above matches with EqualsWarenBuchungArtikel instead.
            return Artikel.Any(a => a.Artikel.Equals(artikel));
        }

        public void AddMengeToArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Throws before the hook if no matching entry exists. The hook gets the merged total,
            // for example 5 in the list plus 3 booked gives 8.
            var artikelInList = FindArtikelInList(buchungArtikel);

            decimal neueMenge = artikelInList.ArtikelInfo.Stueckzahl + buchungArtikel.ArtikelInfo.Stueckzahl;
            
            CheckArtikel(neueMenge, buchungArtikel.Artikel, () => { AddMengeToArtikelInternal(buchungArtikel); });
        }

        public void AddMhdArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Sums every entry of the same article, whatever its other data, and adds the new
            // amount: entries of 4 and 6 plus a booking of 2 give 12. The booking is then inserted
            // as its own entry, not merged.
            var neueMenge = Artikel.Where(a => a.Artikel.Equals(buchungArtikel.Artikel))
                                   .Sum(a => a.ArtikelInfo.Stueckzahl) + buchungArtikel.ArtikelInfo.Stueckzahl;
            CheckArtikel(neueMenge, buchungArtikel.Artikel, () => { AddArtikelInternal(buchungArtikel); });
        }
        
    }
}
