/*
 * Shows a return reason as a preview item whose title is the reason's name and whose detail text
 * is always empty.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Retoure
{
    public class ReturnReasonViewModel : PreviewModel<ReturnReason>
    {
        #region Constructors

        public ReturnReasonViewModel(IBaseViewModelParams parameters, ReturnReason returnReason)
            : base(parameters, returnReason)
        {
        }

        #endregion

        #region Overrides

        protected override string GetDetails()
        {
            return string.Empty;
        }

        protected override string GetTitle()
        {
            // DefinedModel is the ReturnReason handed to the base constructor.
            return DefinedModel.Name;
        }

        #endregion
    }
}
