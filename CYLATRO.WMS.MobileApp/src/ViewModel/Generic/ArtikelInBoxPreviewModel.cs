/*
 * Builds a preview row for an article in a box. Its title shows the current quantity, plus the
 * total when that has not been reached. The condition's name and colour are copied from the
 * article when it has a condition.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Service;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using System;

    public class ArtikelInBoxPreviewModel : ArtikelPreviewModel<ArtikelInBox>
    {
        private readonly IMengeFormatter _mengeFormatter;

        public ArtikelInBoxPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, IMengeFormatter mengeFormatter, ArtikelInBox artikel)
            : base(parameters, imageProvider, artikel)
        {
            this._mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            // The title is rebuilt once the formatter is stored, because GetTitle needs it.
            this.UpdateTitle();

            // Without a condition, ZustandDetail and Color stay null.
            if (artikel.ArtikelZustand != null)
            {
                this.ZustandDetail = artikel.ArtikelZustand.Name;
                this.Color = artikel.ArtikelZustand.Color;
            }
        }

        public string ZustandDetail { get; set; }

        public string Color { get; set; }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            if (this._mengeFormatter != null)
            {
                var artikelMenge = this._mengeFormatter.FormatMenge(this.DefinedModel.MengeAktuell);

                // A partial quantity shows current over total, for example 3 of 5 gives "3/5 x
                // Name". A current of 5 or more out of 5 shows only the current quantity, as in "5
                // x Name".
                if (this.DefinedModel.MengeAktuell < this.DefinedModel.MengeInsgesammt)
                {
                    var remaining = this._mengeFormatter.FormatMenge(this.DefinedModel.MengeInsgesammt);
                    return artikelMenge + "/" + remaining + " x " + this.DefinedModel.Name;
                }
                else
                {
                    return artikelMenge + " x " + this.DefinedModel.Name;
                }
            }

            // Without a formatter the base title is used.
            return base.GetTitle();
        }
    }
}
