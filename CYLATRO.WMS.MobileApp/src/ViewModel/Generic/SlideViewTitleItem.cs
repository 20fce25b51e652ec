/*
 * Represents a named, selectable title entry. Changes to IsSelected raise notifications through
 * the base Set helper, and equality and hashing depend only on the name.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class SlideViewTitleItem : ObservableObject
    {
        private bool _isSelected;

        public SlideViewTitleItem(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value);
        }

        /// <summary>
        /// Two items match when their names are equal, whatever their IsSelected state; two items
        /// with null names also match, and both hash to zero.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SlideViewTitleItem item && item.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }
    }
}
