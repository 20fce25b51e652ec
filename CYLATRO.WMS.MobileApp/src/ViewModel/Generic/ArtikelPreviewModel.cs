/*
 * Provides the base preview for an article. The title is the name, and the details are the barcode
 * and the number separated by a space, or the number alone when the barcode is blank. The preview
 * image is requested at construction and again whenever the model changes.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelPreviewModel<TArtikel> : PreviewModel<TArtikel> where TArtikel : Artikel
	{
		public ArtikelPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, TArtikel artikel)
			: base(parameters, artikel)
		{
			ImageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
			UpdateImage();
		}

		public IImageProvider ImageProvider { get; }

		protected override void OnModelChanged()
		{
			base.OnModelChanged();

			UpdateImage();
		}

		protected override string GetDetails()
		{
			// A barcode made only of whitespace counts as missing; barcode "4001" with number
			// "A-7" gives "4001 A-7".
			if (!string.IsNullOrWhiteSpace(DefinedModel.Barcode))
				return $"{DefinedModel.Barcode} {DefinedModel.Nummer}";
			
			return DefinedModel.Nummer;
		}
		
		protected override string GetTitle()
		{
			return DefinedModel.Name;
		}
		
		private void UpdateImage()
		{
			// ImageProvider is a get-only property assigned in the constructor, so it can be null
			// only before that assignment; the check returns early in that case.
			if (ImageProvider == null)
				return;
			// The load is started without awaiting it, so the view model does not wait for the
			// image.
			ImageProvider.LoadVorschauBildAsync(DefinedModel, ImageSize.Preview).FireAndForget();
		}
	}
}
