/*
 * Gives ArtikelViewModel the article detail page as a nested view model, so the article page can
 * bind to everything that page holds.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public partial class ArtikelViewModel
    {
        /// <summary>
        /// Get-only, so this instance is set once during construction and kept. Because the nested
        /// page also names its list ArtikelDetails, a binding to the detail list goes through
        /// ArtikelDetails.ArtikelDetails.
        /// </summary>
        public ArtikelDetailPageViewModel ArtikelDetails { get; }
    }
}
