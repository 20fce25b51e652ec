/*
 * Builds the read-only texts for one return entry of an article: a quantity line and a status
 * block made from the entry's reason and condition comments. Both texts are computed once in the
 * constructor and never updated, so a changed RetourenStatusInfo needs a new instance.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class ArtikelRetourenStatusInfoViewModel : BaseViewModel
    {
        #region Constructors

        public ArtikelRetourenStatusInfoViewModel(IBaseViewModelParams parameters, IMengeFormatter mengeFormatter, RetourenStatusInfo retourenStatusInfo)
            : base(parameters)
        {
            // RetourenStatusInfo must be assigned before GetRetourenStatusText runs, because that
            // method reads it.
            RetourenStatusInfo = retourenStatusInfo ?? throw new ArgumentNullException(nameof(retourenStatusInfo));
            Model = retourenStatusInfo;

            var menge = mengeFormatter.FormatMenge(RetourenStatusInfo.MengeAktuell);
            var statusName = RetourenStatusInfo.StatusName;

            // The formatted current quantity, the return number and the status name are passed as
            // format arguments to the localized text.
            MengeAktuellText = LocalizationProvider.Localize("Retoure_SelectArtikel_ArtikelRetourenStatusInfo_MengeAktuellText", menge, RetourenStatusInfo.Retoure.RetourenNr, statusName);

            RetourenStatusText = GetRetourenStatusText();
        }

        #endregion

        #region Properties

        public RetourenStatusInfo RetourenStatusInfo { get; }

        public string MengeAktuellText { get; }

        public string RetourenStatusText { get; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds one localized line per non-empty comment, reason first and condition second, and
        /// joins them with line breaks. With only a condition comment the result is a single line.
        /// With neither comment, the result is an empty string.
        /// </summary>
        private string GetRetourenStatusText()
        {
            var infoTexts = new List<string>();

            if (!string.IsNullOrEmpty(RetourenStatusInfo.GrundKommentar))
            {
                var text = LocalizationProvider.Localize("ArtikelRetourenStatusInfo_GrundKommentar", RetourenStatusInfo.GrundKommentar);
                infoTexts.Add(text);
            }

            if (!string.IsNullOrEmpty(RetourenStatusInfo.ZustandKommentar))
            {
                var text = LocalizationProvider.Localize("ArtikelRetourenStatusInfo_ZustandKommentar", RetourenStatusInfo.ZustandKommentar);
                infoTexts.Add(text);
            }

            // No separator is appended after the last entry, so the text has no trailing line
            // break.
            return string.Join("\n", infoTexts);
        }

        #endregion
    }
}
