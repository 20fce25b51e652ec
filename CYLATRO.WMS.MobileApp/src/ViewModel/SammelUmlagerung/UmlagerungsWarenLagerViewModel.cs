/*
 * Wraps an UmlagerungsWarenLager as a list row, using its Name as the main text and its Kuerzel as
 * the detail text, and also sets the same object as the base Model.
 */
#region Usings

using System;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class UmlagerungsWarenLagerViewModel : BaseViewModel
    {
        public UmlagerungsWarenLagerViewModel(IBaseViewModelParams parameters, UmlagerungsWarenLager warenLager)
            : base(parameters)
        {
            WarenLager = warenLager ?? throw new ArgumentNullException(nameof(warenLager));

            Model = warenLager;

            // Text and DetailText are copied once in the constructor, so later changes to
            // WarenLager do not update them.
            Text = warenLager.Name;
            DetailText = warenLager.Kuerzel;
        }

        #region Properties

        public string Text { get; }
        public string DetailText { get; }

        public UmlagerungsWarenLager WarenLager { get; set; }

        #endregion
    }
}
