/*
 * Confirmation page for two chosen box places that offers to swap them through the
 * RollendeKommissionierung domain object. The base class drives the confirm flow. This class
 * supplies the two boxes from its box-info sub-view-models, performs the swap, and opens a box's
 * article list whose done button leads back into ConfirmSwapBoxes.
 */
#region Usings

using System;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxenSelectedViewModel : GeneralConfirmSwapBoxenViewModel
    {
        #region Constructors

        public BoxenSelectedViewModel(IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung)
            : base(parameters)
        {
            RollendeKommissionierung = rollendeKommissionierung ??
                                       throw new ArgumentNullException(nameof(rollendeKommissionierung));

            Title = LocalizationProvider.Localize("Kommissionierung_BoxenSelected_Title");
            Instruction = LocalizationProvider.Localize("Kommissionierung_BoxenSelected_Instruction");
            SwapBoxesButtonTitle = LocalizationProvider.Localize("Kommissionierung_BoxenSelected_SwapBoxes_Button_Title");
        }

        #endregion

        #region Properties

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public BoxPlatzAllInfoViewModel FirstBoxViewModel { get; set; }

        public BoxPlatzAllInfoViewModel SecondBoxViewModel { get; set; }

        /// <summary>
        /// FirstBoxViewModel and SecondBoxViewModel are dereferenced without a null check, so both
        /// must be assigned before anything reads FirstBox or SecondBox.
        /// </summary>
        public override BoxPlatz FirstBox => FirstBoxViewModel.BoxPlatz;

        public override BoxPlatz SecondBox => SecondBoxViewModel.BoxPlatz;
        #endregion

        protected override void SwapBoxes()
        {
            // If either box-info view-model holds no BoxPlatz, the swap is skipped without a
            // message.
            if (FirstBox == null || SecondBox == null)
            {
                return;
            }

            RollendeKommissionierung.SwapBoxes(FirstBox, SecondBox);
        }

        protected override void ConfirmShowArtikel(BoxPlatz selectedBox)
        {
            if (selectedBox != null)
            {
                // The article page's done button gets the swap title and the swap icon and runs
                // ConfirmSwapBoxes, so finishing the article view returns to the swap
                // confirmation.
                RollendeKommissionierung.ShowArtikelList(selectedBox, 
                    SwapBoxesButtonTitle, 
                    "swap_horiz-24px", 
                    ConfirmSwapBoxes);
            }
        }
    }
}
