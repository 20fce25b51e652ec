/*
 * Fixes the list view model type of the three-parameter SelectArtikelFromLagerPlatzViewModel to
 * ArtikelPreviewMitMhdChargenListViewModel<TArtikel>. Subclasses then name only the article type
 * and the info type. Both generic parameters need a parameterless constructor, and TArtikel must
 * derive from ArtikelAufPlatzMitMhdChargen.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// The <see cref="SelectArtikelFromLagerPlatzViewModel{TArtikel,TArtikelInfo}"/> is supposed
    /// to be used as a base class for any warenbuchung ViewModel
    /// </summary>
    /// <typeparam name="TArtikel">Type of <see cref="ArtikelAufPlatzMitMhdChargen"/></typeparam>
    /// <typeparam name="TArtikelInfo">Type of <see cref="WarenBuchungArtikelInfoWithArtikelKey"/></typeparam>
    public abstract class SelectArtikelFromLagerPlatzViewModel<TArtikel,TArtikelInfo> : SelectArtikelFromLagerPlatzViewModel<TArtikel,TArtikelInfo,ArtikelPreviewMitMhdChargenListViewModel<TArtikel>>
                                                                                        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
                                                                                        where TArtikel     : ArtikelAufPlatzMitMhdChargen,new()
    {
        /// <summary>
        /// Adds no behavior of its own. The keyword lookup request and the full list request go to
        /// the base constructor unchanged, in that order. The base decides how they are used and
        /// whether null is accepted.
        /// </summary>
        protected SelectArtikelFromLagerPlatzViewModel(IPageViewModelParams parameters, 
                                                       IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, 
                                                       IServiceListRequest<TArtikel> getAllArtikelAufWarenLagerPlatzServiceRequest
                                                       ) : base(parameters, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
        }
    }
}
