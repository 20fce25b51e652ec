/*
 * Builds a group header for one article in the return selection, with the article's returned and
 * ordered quantity in the title and its return entries as child rows. The constructor starts the
 * preview image load, sets the title and detail texts, then fills the child rows through
 * UpdateItems. SetTitleText and UpdateItems are public, so the title and the rows can be rebuilt
 * after the article's data changes.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class ArtikelWithRetourenStatusViewModel : ListGroupHeaderViewModel<ArtikelRetourenStatusInfoViewModel>
    {
        #region Fields

        private readonly IMengeFormatter _mengeFormatter;

        private string _mengeAktuellText;

        #endregion

        #region Constructors

        public ArtikelWithRetourenStatusViewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, IMengeFormatter mengeFormatter, ArtikelWithRetourenStatus artikel)
            : base(parameters)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
            // The formatter is stored before SetTitleText runs, because SetTitleText reads it.
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            Model = artikel;

            // The preview image load is started without awaiting it, so construction continues at
            // once; ExceptionHandler is handed to the call.
            imageProvider.LoadVorschauBildAsync(Artikel, ImageSize.Preview).FireAndForget(ExceptionHandler);

            SetTitleText();
            // C# string concatenation treats a null Barcode as empty, which gives a leading space
            // followed by the number.
            DetailText = Artikel.Barcode + " " + Artikel.Nummer;

            UpdateItems();
        }

        #endregion

        #region Properties

        public ArtikelWithRetourenStatus Artikel { get; }
        public string DetailText { get; }

        /// <summary>
        /// The setter goes through Set, so bindings to the title see each change made by
        /// SetTitleText.
        /// </summary>
        public string MengeAktuellText
        {
            get => _mengeAktuellText;
            set => Set(ref _mengeAktuellText, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces the whole child list on each call. One ArtikelRetourenStatusInfoViewModel is
        /// created per RetourenStatusInfo child, ordered by return number using AlphanumComparator.
        /// An article without children ends up with an empty list.
        /// </summary>
        public override void UpdateItems()
        {
            var items = new List<ArtikelRetourenStatusInfoViewModel>();
            foreach (var retourenStatusInfo in Artikel.Children.OrderBy(i => i.Retoure.RetourenNr, new AlphanumComparator()))
            {
                var viewModel = CreateViewModel<ArtikelRetourenStatusInfoViewModel>(retourenStatusInfo);
                items.Add(viewModel);
            }

            SetItems(items);
        }

        /// <summary>
        /// Formats the returned quantity together with the ordered quantity and puts it, with the
        /// article name, into the localized title.
        /// </summary>
        public void SetTitleText()
        {
            var menge = _mengeFormatter.FormatMenge(Artikel.MengeRetourniert, Artikel.MengeAuftrag);
            MengeAktuellText = LocalizationProvider.Localize("Retoure_SelectArtikel_ArtikelWithRetourenStatus_MengeAktuellText", menge, Artikel.Name);
        }

        #endregion
    }
}
