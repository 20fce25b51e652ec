/*
 * Lets the user pick the goods-receipt place that serves as the source for a put-away. The base
 * list view model loads and shows the places. This class fixes the place type to goods receipt and
 * writes the picked place into the shared IEinlagerung. The later article-selection step then
 * reads that place as QuellLagerPlatz.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Einlagerung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectWarenEingangsPlatzViewModel : SelectLagerPlatzFromListViewModel
    {
        #region Constructors

        public SelectWarenEingangsPlatzViewModel(IPageViewModelParams parameters,
                                                 IGetAllWarenEingangsPlatzServiceRequest getAllWarenEingangsPlatzServiceRequest,
                                                 IGetWarenEingangsPlatzServiceRequest lagerPlatzServiceRequest,
                                                 IEinlagerung einlagerung,
                                                 IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter)
            : base(parameters, getAllWarenEingangsPlatzServiceRequest, lagerPlatzServiceRequest, warenLagerPlatzTypFormatter)
        {
            Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));
            Title = LocalizationProvider.Localize("Einlagerung_SelectWarenEingangsPlatz_Title");
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectWarenEingangsPlatz_Instruction");
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Shared put-away state that receives the selected place.
        /// </summary>
        public IEinlagerung Einlagerung { get; }

        #endregion Properties

        #region Methods

        protected override void OnPlatzSelected(WarenLagerPlatzWithMenge platz)
        {
            // The picked place becomes the source place. The article-selection step keys both of
            // its list requests on this place's Key, or on 0 if no place was set.
            Einlagerung.QuellLagerPlatz = platz;
        }

        /// <inheritdoc />
        protected override LagerPlatzTyp GetLagerPlatzTyp()
        {
            // Limits the base list to places of the goods-receipt type.
            return LagerPlatzTyp.Wareneingang;
        }

        #endregion Methods
    }
}
