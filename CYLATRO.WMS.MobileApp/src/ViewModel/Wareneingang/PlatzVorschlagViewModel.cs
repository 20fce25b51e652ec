/*
 * Base for storage-place suggestion items. It checks the suggestion for null and stores it as both
 * Platz and Model, while subclasses fill Title and Details from their own suggestion types.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    /// <summary>
    /// Platz suggestion display
    /// </summary>
    public abstract class PlatzVorschlagViewModel : BaseViewModel, IPreviewModel
    {
        protected PlatzVorschlagViewModel(IBaseViewModelParams parameters, IWarenLagerPlatzVorschlag platz)
            : base(parameters)
        {
            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            Model = platz;
        }

        public string Title { get; protected set; }

        public string Details { get; protected set; }

        /// <summary>
        /// Platz has a public setter, but Model is set only in the constructor, so assigning Platz
        /// later leaves Model on the original suggestion.
        /// </summary>
        public IWarenLagerPlatzVorschlag Platz { get; set; }
    }
}
