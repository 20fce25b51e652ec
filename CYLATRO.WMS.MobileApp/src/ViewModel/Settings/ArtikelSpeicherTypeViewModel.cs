/*
 * Wraps one ArtikelSpeicherType value for display and can put a numeric position in front of its
 * title.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class ArtikelSpeicherTypeViewModel : EnumViewModel<ArtikelSpeicherType, IArtikelSpeicherTypeFormatter>
    {
        private readonly string _enumTitle;

        private int _speicherIndex;

        public ArtikelSpeicherTypeViewModel(IBaseViewModelParams parameters, IArtikelSpeicherTypeFormatter enumFormatter, ArtikelSpeicherType enumType) : base(parameters, enumFormatter, enumType)
        {
            // Keeps the title as set by the base constructor, so later changes to the index always
            // build on the plain text. Without it, each index change would add another prefix to
            // the previous one.
            _enumTitle = Title;
        }

        public int SpeicherIndex
        {
            get => _speicherIndex;
            set
            {
                if (Set(ref _speicherIndex, value))
                {
                    // This runs only when Set reports a change. For example, index 2 with title
                    // "X" gives "2. X", and an index of 0 or less restores the plain title.
                    Title = SpeicherIndex > 0
                        ? $"{SpeicherIndex}. {_enumTitle}"
                        : _enumTitle;
                }
            }
        }
    }
}
