/*
 * Wraps one enum value for display. Its title is produced once by the supplied formatter at
 * construction, and ToString returns that title so lists and pickers show the formatted text.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class EnumViewModel<TEnum, TEnumFormatter> : BaseViewModel where TEnumFormatter : IEnumFormatter<TEnum>
    {
        private string _title;
        public EnumViewModel(IBaseViewModelParams parameters, TEnumFormatter enumFormatter, TEnum enumType) : base(parameters)
        {
            if (enumFormatter == null)
            {
                throw new ArgumentNullException(nameof(enumFormatter));
            }

            EnumValue = enumType;
            // The title is not recomputed later; it changes only through the Title setter.
            Title = enumFormatter.FormatEnum(enumType);
        }

        public TEnum EnumValue { get; }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
