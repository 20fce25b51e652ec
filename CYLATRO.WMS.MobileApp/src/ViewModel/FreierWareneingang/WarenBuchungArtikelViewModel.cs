/*
 * Specializes the generic booking-article view model for plain Artikel with put-away info in the
 * free goods receipt and adds no behaviour of its own; the storage-place step creates it with
 * CreateViewModel for each booked article.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class WarenBuchungArtikelViewModel : Generic.WarenBuchungArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        #region Constructors

        public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters,
                                            WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoEinlagerung> buchungArtikel,
                                            IImageProvider imageProvider,
                                            IMengeFormatter mengeFormatter) : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
        {
        }

        #endregion Constructors
    }
}
