using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// View model interface for the <see cref="SelectLagerPlatzForArtikelListView"/>. For selecting a warenlagerplatz in the context of an artikel.
    /// </summary>
    public interface ISelectLagerPlatzForArtikelListViewModel
    {
        /// <summary>
        /// View model for the artikel input.
        /// </summary>
        IArtikelEingabeViewModel ArtikelEingabeViewModel { get; }

        /// <summary>
        /// Menge for the Artikel
        /// </summary>
        MengenEingabeViewModel MengenEingabeViewModel { get; }
    }
}
