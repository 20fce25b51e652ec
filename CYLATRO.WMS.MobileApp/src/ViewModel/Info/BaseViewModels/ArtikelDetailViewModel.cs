/*
 * Wraps one ArtikelDetail as a key/value row: the label comes from the detail's CustomName, the
 * shown value from its Value, and editing is allowed only when the detail's Name is in
 * InfoController.Changeable.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class ArtikelDetailViewModel : BaseViewModel
    {
        public ArtikelDetailViewModel(IBaseViewModelParams parameters, ArtikelDetail detail) : base(parameters)
        {
            Detail = detail ?? throw new ArgumentNullException(nameof(detail));
            // Key and Value are copied once here; later changes to them are not written back to
            // Detail.
            Key = detail.CustomName;
            Value = detail.Value;
            Model = Detail;
            CanChange = InfoController.Changeable.Contains(detail.Name);
        }

        public string Key { get; set; }

        public string Value { get; set; }

        public ArtikelDetail Detail { get; }

        public bool CanChange { get; set; }
    }
}
