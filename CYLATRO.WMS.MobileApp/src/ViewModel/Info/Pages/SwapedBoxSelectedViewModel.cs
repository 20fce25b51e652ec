/*
 * Shows the confirmation page for swapping two selected boxes. SetBox stores both boxes and builds
 * the instruction text. The base class GeneralConfirmSwapBoxenViewModel calls the overrides here:
 * the swap and the article display are forwarded to IInfoDomain, and each box's order number is
 * added to its article list title.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class SwapedBoxSelectedViewModel : GeneralConfirmSwapBoxenViewModel
    {
        private readonly IInfoDomain _infoDomain;
        private BoxPlatzAllInfo _firstBox;
        private BoxPlatzAllInfo _secondBox;

        public SwapedBoxSelectedViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain) : base(parameters)
        {
            _infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            Title = LocalizationProvider.Localize("Info_SwapBoxen_BoxenSelected_Title");

            SwapBoxesButtonTitle = LocalizationProvider.Localize("Info_SwapBoxen_Button_Title");
        }

        public override BoxPlatz FirstBox => _firstBox;

        public override BoxPlatz SecondBox => _secondBox;

        /// <summary>
        /// Both arguments must be non-null, because their BoxPlatzId is read right away for the
        /// instruction text.
        /// </summary>
        public void SetBox(BoxPlatzAllInfo firstBoxValue, BoxPlatzAllInfo secondBoxValue)
        {
            _firstBox = firstBoxValue;
            _secondBox = secondBoxValue;
            Instruction = LocalizationProvider.Localize("Info_SwapBoxen_Instruction", FirstBox.BoxPlatzId,
                SecondBox.BoxPlatzId);
        }

        protected override void SwapBoxes()
        {
            // Does nothing until SetBox has supplied both boxes.
            if (FirstBox == null || SecondBox == null)
            {
                return;
            }
            _infoDomain.SwapBoxes(FirstBox, SecondBox);
        }

        protected override void ConfirmShowArtikel(BoxPlatz selectedBox)
        {
            _infoDomain.ShowArtikelInBox(selectedBox);
        }

        /// <summary>
        /// Must run only after SetBox, because both stored boxes are read here. It appends the
        /// order number when one is present, so a title T becomes "T - " followed by that
        /// Bestellung.
        /// </summary>
        protected override void RefreshArtikelLists()
        {
            base.RefreshArtikelLists();

            if (!string.IsNullOrEmpty(_firstBox.Bestellung))
                FirstBoxArtikelListViewModel.Title += $" - {_firstBox.Bestellung}";
            if (!string.IsNullOrEmpty(_secondBox.Bestellung))
                SecondBoxArtikelListViewModel.Title += $" - {_secondBox.Bestellung}";
        }
    }
}
