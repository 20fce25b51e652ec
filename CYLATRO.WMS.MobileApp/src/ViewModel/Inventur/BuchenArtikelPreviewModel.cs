/*
 * Builds the preview of a booked article. The constructor first stores the required quantity
 * formatter and only then refreshes title and details, so the overridden GetTitle can already use
 * the formatter. Subclasses supply the details text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// Basisklasse für das Preview im CameraOverlay beim Einbuchen und Umlagern von Artikeln.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Wird trotzdem disposed. Es ist nur in der UnitTest-branch enthalten.")]
    public abstract class BuchenArtikelPreviewModel : ArtikelPreviewModel<BuchenArtikel>
    {
        private readonly IMengeFormatter _mengeFormatter;

        /// <inheritdoc />
        protected BuchenArtikelPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, IMengeFormatter mengeFormatter, BuchenArtikel artikel)
            : base(parameters, imageProvider, artikel)
        {
            // A missing formatter fails construction right away instead of on the first title
            // refresh.
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            // Both refreshes run after the field assignment above; moving them earlier would make
            // GetTitle fall back to the base title.
            UpdateTitle();
            UpdateDetails();
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            if (_mengeFormatter != null)
            {
                // The title is the formatted quantity, then " x ", then the article name, so a
                // quantity of 3 reads as the formatted 3 followed by " x " and the name.
                return $"{_mengeFormatter.FormatMenge(DefinedModel.Menge)} x {DefinedModel.Name}";
            }
            
            return base.GetTitle();
        }
    }
}
