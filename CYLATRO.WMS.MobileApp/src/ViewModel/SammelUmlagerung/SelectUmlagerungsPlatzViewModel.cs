/*
 * Lists storage places of type Umlagerungsplatz and, on selection, stores the chosen place as
 * UmlagerungsPlatz on the shared ISammelUmlagerung. The source-place page later reads that value
 * for its article list and title. Loading, display and selection handling come from
 * SelectLagerPlatzFromListViewModel; this type supplies the texts, the place type and the
 * selection target.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectUmlagerungsPlatzViewModel : SelectLagerPlatzFromListViewModel
    {
        public SelectUmlagerungsPlatzViewModel(
            IPageViewModelParams parameters,
            IGetAllUmlagerungsPlatzServiceRequest getAllUmlagerungsPlatzServiceRequest,
            IGetUmlagerungsPlatzServiceRequest lagerPlatzServiceRequest,
            ISammelUmlagerung sammelUmlagerung,
            IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter)
            : base(parameters,
                getAllUmlagerungsPlatzServiceRequest,
                lagerPlatzServiceRequest,
                warenLagerPlatzTypFormatter)
        {
            // The shared transfer object is required, because each selection is written to it.
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectUmlagerungsPlatz_Title");
            Instruction = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectUmlagerungsPlatz_Instruction");
        }

        public ISammelUmlagerung SammelUmlagerung { get; }

        #region Protected Members

        protected override void OnPlatzSelected(WarenLagerPlatzWithMenge platz)
        {
            // Overwrites any UmlagerungsPlatz chosen earlier.
            SammelUmlagerung.UmlagerungsPlatz = platz;
        }

        /// <summary>
        /// Tells the base class which place type this list works with.
        /// </summary>
        protected override LagerPlatzTyp GetLagerPlatzTyp()
        {
            return LagerPlatzTyp.Umlagerungsplatz;
        }
        #endregion
    }
}
