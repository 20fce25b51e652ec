/*
 * Holds the articles gathered for a goods booking in an observable collection and marks one entry
 * as in process. Callers add, replace, delete and look up entries, and raise the quantity on them.
 * OnMengeChanged passes a decimal together with the affected entry, and OnArtikelSelected carries
 * no data. The type parameters tie each entry to an Artikel subtype and an info type.
 */
using System;
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// The new() constraint on the info type lets implementations create info instances without
    /// arguments.
    /// </summary>
    public interface IArtikelListDomain<TArtikel, TArtikelInfo>
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        event Action OnArtikelSelected;
        event Action<decimal, WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnMengeChanged;

        /// <summary>
        /// Being observable, the collection lets bound views follow adds and deletes without a
        /// manual refresh.
        /// </summary>
        ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>> Artikel { get; }
        WarenBuchungArtikel<TArtikel, TArtikelInfo> ArtikelInProcess { get; }

        void SetFirstArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        void AddArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        /// <summary>
        /// The reference names the entry to change; the second argument supplies the new data.
        /// continueAction runs once the change is applied, and not when it is cancelled.
        /// </summary>
        void UpdateArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData, Action continueAction = null);
        void DeleteArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        bool ContainsArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        /// <summary>
        /// This overload matches on the bare article, while the one above takes the booking
        /// wrapper.
        /// </summary>
        bool ContainsArtikel(TArtikel artikel);
        void AddMengeToArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        void AddMhdArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
    }
}
