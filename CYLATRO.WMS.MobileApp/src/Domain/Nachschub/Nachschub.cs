/*
 * Keeps a Nachschub run over Nachschubliste on top of SammelUmlagerung. SetNextArtikel picks the
 * current article. NextArtikel drops the head entry, marks the current article's key as skipped
 * and picks again. Listeners learn of changes through the two events. The skip list is shared by
 * both methods and is emptied whenever the choice leaves the current source place.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    #region INachschub

    public interface INachschub : ISammelUmlagerung
    {
        ObservableRangeCollection<ArtikelAufNachschubliste> Nachschubliste { get; set; }

        decimal UmgelagerteMenge { get; set; }

        Model.Nachschubliste SelectedNachschublisteType { get; set; }

        ArtikelAufNachschubliste CurrendArtikel { get; }

        void NextArtikel();

        event System.Action OnNachschubTypeSelected;

        event System.Action OnCurrendArtikelChanged;
    }
    #endregion

    #region Nachschub
    public class Nachschub : SammelUmlagerung.SammelUmlagerung, INachschub
    {
        #region members
        /// <summary>
        /// Keys of articles already passed over at the current source place; emptied by
        /// ClearSkippedArtikel and by SetNextArtikel.
        /// </summary>
        private readonly List<int> _skippedArtikelKeys;
        private Model.Nachschubliste _selectedNachschublisteType;
        private ArtikelAufNachschubliste _currendArtikel;

        #endregion

        #region constructor

        public Nachschub(IUmlagerungAufUmlagerungsPlatz umlagerungAufUmlagerungsPlatz,
                         IUmlagerungAufZielPlatz umlagerungAufZielPlatz,
                         IPlatzInLagerUmlagerungServiceRequest platzInLagerUmlagerungServiceRequest) : 
                          base(umlagerungAufUmlagerungsPlatz, umlagerungAufZielPlatz, platzInLagerUmlagerungServiceRequest)
        {
            _skippedArtikelKeys = new List<int>();
        }

        #endregion

        #region public properties

        public ObservableRangeCollection<ArtikelAufNachschubliste> Nachschubliste { get; set; }

        public decimal UmgelagerteMenge { get; set; }

        public Model.Nachschubliste SelectedNachschublisteType
        {
            get => _selectedNachschublisteType;

            set
            {
                // The value is stored first, so OnNachschubTypeSelected handlers read the new
                // type; null is stored but raises no event.
                Set(ref _selectedNachschublisteType, value);
                if (value == null) return;
                OnNachschubTypeSelected?.Invoke();
            }
        }

        public ArtikelAufNachschubliste CurrendArtikel
        {
            get => _currendArtikel;

            private set
            {
                _currendArtikel = value;
                // A null article raises nothing here; SetNextArtikel raises
                // OnCurrendArtikelChanged itself in that case.
                if (value == null) return;
                OnCurrendArtikelChanged?.Invoke();
            }
        }
        #endregion

        #region events
        public event System.Action OnNachschubTypeSelected;

        public event System.Action OnCurrendArtikelChanged;
        #endregion

        #region public methods

        public void SetNextArtikel()
        {
            // A missing source place counts as key 0 in the comparisons below.
            var currendQuellLagerPlatz = QuellLagerPlatz?.Key ?? 0;
            // First entry that is not skipped or lies on another place; e.g. source key 5, list [A
            // key 1 place 5, B key 2 place 7], skipped {1}: A is excluded, B is chosen.
            CurrendArtikel = Nachschubliste?.FirstOrDefault(a => !_skippedArtikelKeys.Contains(a.Key) || (currendQuellLagerPlatz != a.WarenLagerPlatzKey));
            // In that example B lies on place 7, not 5, so the skip list is cleared; an empty
            // result clears it too.
            if (CurrendArtikel == null || CurrendArtikel.WarenLagerPlatzKey != currendQuellLagerPlatz)
            {
                ClearSkippedArtikel();
            }

            // Raised here because the setter stays silent on null, so listeners still learn that
            // nothing is left.
            if (CurrendArtikel == null)
            {
                OnCurrendArtikelChanged?.Invoke();
            }
        }

        public void ClearSkippedArtikel()
        {
            _skippedArtikelKeys.Clear();
        }

        [CanBeNull]
        public string GetNextLagerPlatzName()
        {
            // Place of the second entry; null when the list is null or has fewer than two entries.
            return Nachschubliste?.Skip(1)?.FirstOrDefault()?.WarenlagerPlatzName;
        }
        public void NextArtikel()
        {
            if(this.Nachschubliste.Count == 0)
                return;

            // The head is removed and the current key marked skipped before choosing again, so the
            // choice runs over the shortened list.
            this.Nachschubliste.RemoveAt(0);
            this._skippedArtikelKeys.Add(this.CurrendArtikel.Key);
            this.SetNextArtikel();
        }

        #endregion
    }
    #endregion
}
