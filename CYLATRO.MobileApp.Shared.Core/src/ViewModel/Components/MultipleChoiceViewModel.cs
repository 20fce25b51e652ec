/*
 * Holds a list of choice item view models and keeps a separate list of selected values in step
 * with each item's Selected flag. SetChoices replaces the items, applies the initial selection and
 * subscribes to each item's PropertyChanged. From then on the handler adds or removes values as
 * items are toggled. Disposal calls SetChoices with no choices, which unhooks every item and
 * empties both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    [ExcludeFromCodeCoverage]
    public class MultipleChoiceViewModel<TValue, TItemViewModelType> : BaseViewModel, IMultipleChoiceViewModel where TItemViewModelType : BaseViewModel, IMultipleChoiceValueItemViewModel<TValue>
    {
        /// <summary>
        /// Holds values rather than item view models; the order is the initial array followed by
        /// values added through later toggles.
        /// </summary>
        private List<TValue> _selectedChoices = new List<TValue>();

        public MultipleChoiceViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
            this.Choices = new ObservableRangeCollection<TItemViewModelType>();
        }

        public ObservableRangeCollection<TItemViewModelType> Choices { get; }

        /// <summary>
        /// Each read returns a new array copy.
        /// </summary>
        public TValue[] SelectedChoiceValues => this._selectedChoices.ToArray();

        public IList Items => this.Choices;

        public void SetChoices(IReadOnlyCollection<TItemViewModelType> choices, params TValue[] selectedValues)
        {
            if (selectedValues != null)
                this._selectedChoices = selectedValues.ToList();

            // Handlers on the old items are removed first, so items dropped by the replacement no
            // longer change the selection.
            foreach (var choice in this.Choices)
                choice.PropertyChanged -= this.ItemViewModelPropertyChanged;

            if (choices == null)
            {
                this.Choices.Clear();
                return;
            }

            this.Choices.ReplaceRange(choices, true);

            foreach (var choice in this.Choices)
            {
                // Flags are set before subscribing, so these assignments do not run the handler;
                // the stored list was already taken from selectedValues.
                choice.Selected = selectedValues != null ? selectedValues.Contains(choice.Value) : false;
                choice.PropertyChanged += this.ItemViewModelPropertyChanged;
            }
        }

        private void ItemViewModelPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (sender is TItemViewModelType itemViewModel && e.PropertyName == nameof(IMultipleChoiceValueItemViewModel<TValue>.Selected))
            {
                // Both branches check the list first, so a value is stored at most once and the
                // notification for SelectedChoiceValues is raised only when the list actually
                // changed.
                if (itemViewModel.Selected && !this._selectedChoices.Contains(itemViewModel.Value))
                {
                    this._selectedChoices.Add(itemViewModel.Value);
                    this.OnPropertyChanged(nameof(this.SelectedChoiceValues));
                }
                else if (!itemViewModel.Selected && this._selectedChoices.Contains(itemViewModel.Value))
                {
                    this._selectedChoices.Remove(itemViewModel.Value);
                    this.OnPropertyChanged(nameof(this.SelectedChoiceValues));
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            // Passing only null binds an empty params array, so the stored selection is cleared
            // along with the items.
            this.SetChoices(null);

            base.Dispose(disposing);
        }
    }
}
