/*
 * Declares replenishment relocation on top of the collective relocation contract: a selected list
 * type, an observable list of articles to replenish, the relocated quantity and NextArtikel for
 * advancing.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    /// <summary>
    /// Enthält Informationen und Funktionalitäte zum Nachschub umlagern
    /// </summary>
    public interface INachschub : IDomainModel, INotifyPropertyChanged, ISammelUmlagerung
    {
        Nachschubliste SelectedNachschublisteType { get; set; }
        /// <summary>
        /// Getter-only, so callers cannot set the current article directly.
        /// </summary>
        ArtikelAufNachschubliste CurrendArtikel { get; }
        ObservableRangeCollection<ArtikelAufNachschubliste> Nachschubliste { get; set; }
        decimal UmgelagerteMenge { get; set; }

        void NextArtikel();
    }
}
