/*
 * Shows one order in the return workflow, holding its creation date and delivery date as short,
 * localized texts and the numbers of its returns as a comma-separated list.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Auftrag;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class AuftragViewModel : BaseViewModel
    {
        #region Constructors

        public AuftragViewModel(IBaseViewModelParams parameters, Model.Auftrag.Auftrag auftrag)
            : base(parameters)
        {
            Auftrag = auftrag ?? throw new ArgumentNullException(nameof(auftrag));
            Model = auftrag;

            var erstellt = DateTimeFormatter.ToShortDate(Auftrag.Erstellt);
            // The date is formatted to a short date first and then inserted into the localized
            // label.
            Erstellt = LocalizationProvider.Localize("Retoure_SelectAuftragViewModel_Auftrag_Erstellt", erstellt);        

            var lieferdatum = DateTimeFormatter.ToShortDate(Auftrag.Lieferdatum);
            Lieferdatum = LocalizationProvider.Localize("Retoure_SelectAuftragViewModel_Auftrag_Lieferdatum", lieferdatum);

            // The return numbers of all children are joined with ", ", so two returns give "R1,
            // R2" and an order without returns gives an empty string.
            RetourenNr = string.Join(", ", auftrag.Children.Select(r => r.RetourenNr));
        }

        #endregion

        #region Properties

        public Model.Auftrag.Auftrag Auftrag { get; }

        public string Erstellt { get; }
        public string Lieferdatum { get; }
        /// <summary>
        /// Unlike the date texts, this property has a public setter.
        /// </summary>
        public string RetourenNr { get; set; }

        #endregion
    }
}
