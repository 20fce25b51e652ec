/*
 * Describes one quick button for display: an icon chosen from the button type and a title taken
 * from the type's formatted name. The name is formatted once, with line breaks, at construction.
 * The title shows that name only while both the local visibility flag and the button's own
 * TextVisible are true. It is recomputed when the local flag changes.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class QuickButtonViewModel :
        Base.BaseViewModel
    {
        #region Fields

        private readonly string _typeName;
        private string _title;
        private bool _titleVisible = true;

        #endregion Fields

        public QuickButtonViewModel(
            Base.IBaseViewModelParams parameters,
            IQuickButtonPickProzessFormatter enumFormatter,
            QuickButton quickButton)
            : base(parameters)
        {
            QuickButton = quickButton;
            // WithLineBreak must be set before FormatEnum so that the stored name uses the
            // line-break form. quickButton must not be null, because its Type is read directly.
            enumFormatter.WithLineBreak = true;
            _typeName = enumFormatter.FormatEnum(quickButton.Type);
            Icon = GetIcon(quickButton.Type);
            UpdateTitle();
        }

        public string Icon { get; }

        public QuickButton QuickButton { get; }

        public string Title
        {
            get { return _title; }
            private set
            {
                _ = Set(ref _title, value);
            }
        }

        public bool TitleVisible
        {
            // Both flags must be true. If TextVisible is false, setting this property to true
            // still leaves the title empty.
            get { return _titleVisible && QuickButton.TextVisible; }
            set
            {
                if (Set(ref _titleVisible, value))
                {
                    UpdateTitle();
                }
            }
        }

        private void UpdateTitle()
        {
            Title = TitleVisible ? _typeName : string.Empty;
        }

        private static string GetIcon(QuickButtonPickProzess type)
        {
            switch (type)
            {
                case QuickButtonPickProzess.ArtikelInfo:
                    return "info-24px";
                case QuickButtonPickProzess.ClearStock:
                    return "DropdownMenu.stackOut-24px";
                case QuickButtonPickProzess.KeepStock:
                    return "DropdownMenu.stackStay-24px";
                case QuickButtonPickProzess.Skip:
                    return "DropdownMenu.replay-24px";
                case QuickButtonPickProzess.BoxenButton:
                    return "DropdownMenu.versandboxen";
                // Types without an icon get an empty string.
                default:
                    return string.Empty;
            }
        }
    }
}
